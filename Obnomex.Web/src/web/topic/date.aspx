<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Topic.Topic_Date" %>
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
			<div class="path"><a href="/default.aspx">首页</a> -&gt; <asp:Literal id="ldDatePath" runat="server" /></div>
			<h2><asp:Literal id="ldTitle" runat="server" /></h2>
			<div class="order"><asp:Literal id="ldOrder" runat="server" /> | <asp:Literal id="ldLinks" runat="server" /></div>
			<asp:Repeater id="rTopics" runat="server">
				<ItemTemplate>
					<div class="topic">
						<%# Eval("Mini") %>
						<h3><%# (int)Eval("isTop") > 0 ? "[置顶] " : "" %><a href="/web/topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></h3>
						<p><a href="/web/user/user,<%# Eval("UserID") %>.aspx"><%# HttpUtility.HtmlEncode(Eval("Nick")) %></a> | <a href="/web/topic/sort,<%# Eval("SortID") %>.aspx"><%# Eval("Sort") %></a> | <%# Eval("PDate") %> | 浏览/回复/推荐 <%# Eval("VCount") %>/<%# Eval("RCount") %>/<%# Eval("JCount") %></p>
						<p><%# Eval("Summary") %></p>
						<p>标签: <%# Obnomex.Components.Plus.Common.Topic_Tags_Link(Eval("Tags")) %></p>
					</div>
				</ItemTemplate>
			</asp:Repeater>
			<div class="pages"><asp:Literal id="lStats" runat="server" /> <asp:Literal id="lPages" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
