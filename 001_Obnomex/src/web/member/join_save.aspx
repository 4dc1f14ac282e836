<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Member.Join_Save" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<asp:Panel id="pSuccess" Visible="false" runat="server">恭喜您！注册成功：<asp:Literal id="lEmail" runat="server" />（<asp:Literal id="lNick" runat="server" />）</asp:Panel>
		<asp:Panel id="pWarning" Visible="false" runat="server">对不起！注册失败：<ul><asp:Literal id="lReason" runat="server" /></ul></asp:Panel>
		<asp:Panel id="pValidate" Visible="false" runat="server">对不起！您的邀请函无效或资料填写不完整。</asp:Panel>
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
