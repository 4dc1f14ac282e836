<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Message.Post" %>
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
			<h2>发送新的站内消息</h2>
			<form method="post" action="../../service/message_action.aspx">
				<input type="hidden" name="Command" value="Post" />
				<input type="hidden" id="recvsid" runat="server" />
				<input type="hidden" id="recvsnick" runat="server" />
				<div>标题：<input type="text" id="title" runat="server" /></div>
				<div>收件人：<input type="text" id="recvs" readonly="readonly" runat="server" /> <input type="button" value="选择收件人" onclick="message_contact();" /></div>
				<div>内容：<textarea name="content" rows="10" cols="60"></textarea></div>
				<input type="submit" value="发送" />
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
