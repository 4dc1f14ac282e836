<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Info.Safe" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/web/control/fui-header.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/web/control/fui-footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="tooler" Src="~/web/control/com-tooler.ascx" %>
<%@ Register TagPrefix="uc" TagName="parser" Src="~/web/control/com-parser.ascx" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<uc:header runat="server" />
		<uc:tooler runat="server" />
		<uc:parser runat="server" Menu="info" />
		<div class="main">
			<h2>修改密码</h2> <a href="base.aspx">修改基本资料</a>
			<form method="post" action="../../service/personal_action.aspx">
				<input type="hidden" name="Command" value="Safe_Update" />
				<p>旧密码：<input type="password" id="oldpass" runat="server" /></p>
				<p>新密码：<input type="password" id="password" runat="server" /></p>
				<p>确认新密码：<input type="password" id="confirm" runat="server" /></p>
				<p><input type="submit" value="保存" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
