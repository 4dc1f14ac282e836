<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Topic.Action" %>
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
			<div class="path"><a href="/default.aspx">首页</a> -&gt; <asp:Label id="ltActionPath" runat="server" /></div>
			<h2><asp:Label id="laTitle" runat="server" /></h2>
			<form method="post" action="../service/topic_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="topicid" runat="server" />
				<p>主题：<asp:Label id="title" runat="server" /></p>
				<p>说明：<br /><textarea name="remark" rows="5" cols="60"></textarea></p>
				<input type="submit" value="确定" /> <input type="button" value="返回" onclick="history.back();" />
			</form>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
