<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Control.comMender" %>
<div class="mender">
	<h3>推荐标签</h3>
	<p><asp:Repeater id="rVouchTags" runat="server"><ItemTemplate><a href="/web/topic/tag.aspx?tag=<%# HttpUtility.UrlEncode((string)Eval("Name")) %>"><%# Eval("Name_Html") %></a>(<%# Eval("TCount") %>) </ItemTemplate></asp:Repeater></p>
	<h3>热门主题</h3>
	<ul><asp:Repeater id="rHotTopics" runat="server"><ItemTemplate><li><a href="/web/topic/detail.aspx?topicid=<%# Eval("ID") %>" title="<%# HttpUtility.HtmlEncode(Eval("Title")) %>"><%# Eval("Title_Html") %></a> (<%# Eval("RCount") %>/<%# Eval("ACount") %>)</li></ItemTemplate></asp:Repeater></ul>
	<h3>最新主题</h3>
	<ul><asp:Repeater id="rNewTopics" runat="server"><ItemTemplate><li><a href="/web/topic/detail.aspx?topicid=<%# Eval("ID") %>" title="<%# HttpUtility.HtmlEncode(Eval("Title")) %>"><%# Eval("Title_Html") %></a> (<%# Eval("RCount") %>/<%# Eval("ACount") %>)</li></ItemTemplate></asp:Repeater></ul>
	<h3>新会员</h3>
	<ul><asp:Repeater id="rNewUsers" runat="server"><ItemTemplate><li><img src="<%# Eval("Header") %>" alt="" width="16" height="16" /> <a href="/web/user/user,<%# Eval("ID") %>.aspx"><%# HttpUtility.HtmlEncode(Eval("Nick")) %></a> <%# HttpUtility.HtmlEncode(Eval("Mood")) %></li></ItemTemplate></asp:Repeater></ul>
</div>
