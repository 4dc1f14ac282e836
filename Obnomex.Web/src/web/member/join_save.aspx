<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Member.Join_Save" %>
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
				<h2>注册成功</h2>
				<p>恭喜您，<asp:Literal id="lNick" runat="server" />！您的会员帐号 <asp:Literal id="lEmail" runat="server" /> 已经注册成功，请 <a href="signin.aspx">登录</a>。</p>
			</asp:Panel>
			<asp:Panel id="pWarning" runat="server" Visible="false">
				<h2>注册失败</h2>
				<ul><asp:Literal id="lReason" runat="server" /></ul>
				<p><a href="javascript:history.back()">返回修改</a></p>
			</asp:Panel>
			<asp:Panel id="pValidate" runat="server" Visible="false">
				<h2>注册失败</h2>
				<p>本站只接受邀请注册：您的邀请函无效或已被使用，或者您填写的资料不完整（密码不能为空，两次密码必须相同）。</p>
				<p><a href="invite.aspx">如何获得邀请函</a></p>
			</asp:Panel>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
