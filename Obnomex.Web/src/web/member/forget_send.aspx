<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Member.Forget_Send" %>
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
			<asp:Panel id="pSuccess" runat="server" Visible="false">
				<h2>密码已发送</h2>
				<p><asp:Literal id="lNick" runat="server" />您的登录密码已经发送到 <asp:Literal id="lEmail" runat="server" />，请查收后 <a href="signin.aspx">登录</a>。</p>
			</asp:Panel>
			<asp:Panel id="pWarning" runat="server" Visible="false">
				<h2>找回密码失败</h2>
				<ul><asp:Literal id="lReason" runat="server" /></ul>
				<p><a href="forget.aspx">重新填写</a></p>
			</asp:Panel>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
