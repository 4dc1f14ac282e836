<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Member.Signin" %>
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
			<h2>会员登录</h2>
			<form method="post" action="../service/user_action.aspx">
				<input type="hidden" name="Command" value="SignIn" />
				<input type="hidden" id="returnurl" runat="server" />
				<p>Email：<input type="text" id="email" runat="server" /></p>
				<p>密码：<input type="password" name="Password" /></p>
				<p><input type="checkbox" name="remember" value="1" />记住我</p>
				<p><input type="submit" value="登录" /> <a href="forget.aspx">忘记密码？</a></p>
			</form>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
