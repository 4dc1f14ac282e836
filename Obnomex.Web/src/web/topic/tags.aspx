<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Topic.Tags" %>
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
			<h2>热门标签</h2>
			<p class="tags">
				<asp:Repeater id="rTags" runat="server">
					<ItemTemplate><a href="/web/topic/tag,<%# HttpUtility.UrlEncode((string)Eval("Name")) %>.aspx"><%# Eval("Name_Html") %></a>(<%# Eval("TCount") %>) </ItemTemplate>
				</asp:Repeater>
			</p>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
