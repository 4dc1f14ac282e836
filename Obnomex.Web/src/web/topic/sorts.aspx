<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Topic.Sorts" %>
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
			<h2>分类浏览</h2>
			<ul>
				<asp:Repeater id="rSorts" runat="server">
					<ItemTemplate><li><a href="/web/topic/sort,<%# Eval("ID") %>.aspx"><%# Eval("Name") %></a> (<%# Eval("TCount") %>) <%# Eval("Remark") %></li></ItemTemplate>
				</asp:Repeater>
			</ul>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
