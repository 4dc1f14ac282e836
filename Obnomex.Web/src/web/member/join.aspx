<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Member.Join" %>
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
			<h2>免费注册</h2>
			<form method="post" action="join_save.aspx">
				<input type="hidden" id="Code" runat="server" />
				<p>Email：<input type="text" id="email" runat="server" onkeyup="checkEmail()" /> <span id="emailTip"></span></p>
				<p>密码：<input type="password" name="password" /></p>
				<p>确认密码：<input type="password" name="confirm" /></p>
				<p>昵称：<input type="text" id="nick" runat="server" /></p>
				<p>性别：<input type="radio" name="sex" value="0" checked="checked" />男 <input type="radio" name="sex" value="1" />女</p>
				<p>生日：<input type="text" id="birthday" onclick="calendar(this);" runat="server" /></p>
				<p><input type="submit" value="注册" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
