<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Member.Forget" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/web/control/fui-header.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/web/control/fui-footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="tooler" Src="~/web/control/com-tooler.ascx" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<uc:header runat="server" />
		<uc:tooler runat="server" />
		<div class="main">
			<h2>找回密码</h2>
			<form method="post" action="forget_send.aspx">
				<p>会员帐号（Email）：<input type="text" name="email" /></p>
				<p><input type="submit" value="把密码发到我的信箱" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
