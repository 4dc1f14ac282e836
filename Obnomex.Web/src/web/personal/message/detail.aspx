<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Message.Detail" %>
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
		<uc:parser Menu="message" runat="server" />
		<div class="main">
			<h2><asp:Literal id="lTitle" runat="server" /></h2>
			<input type="hidden" id="messageid" runat="server" />
			<input type="hidden" id="sendid" runat="server" />
			<input type="hidden" id="title" runat="server" />
			<div>标题：<asp:Literal id="ldTitle" runat="server" /></div>
			<div>发件人：<asp:Literal id="ldSend" runat="server" /></div>
			<div>时间：<asp:Literal id="ldDate" runat="server" /></div>
			<div class="content"><asp:Literal id="ldContent" runat="server" /></div>
			<input type="button" value="回复" onclick="message_reply();" />
			<a href="default.aspx">返回收件箱</a>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
