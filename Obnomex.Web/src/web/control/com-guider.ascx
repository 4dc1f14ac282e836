<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Control.comGuider" %>
<div class="guider">
	<%= Obnomex.Base.fileRead("/resource/templates/comguider.inc") %>
	<h3>推荐专辑</h3>
	<ul><asp:Repeater id="rSpecialLocks" runat="server"><ItemTemplate><li><a href="/web/special/detail.aspx?specialid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a> (<%# Eval("TCount") %>)</li></ItemTemplate></asp:Repeater></ul>
	<h3>分类</h3>
	<ul><asp:Repeater id="rSorts" runat="server"><ItemTemplate><li><a href="/web/topic/sort,<%# Eval("ID") %>.aspx"><%# Eval("Name") %></a> (<%# Eval("TCount") %>)</li></ItemTemplate></asp:Repeater></ul>
	<h3>会员等级</h3>
	<ul><asp:Repeater id="rGrades" runat="server"><ItemTemplate><li><img src="<%# Eval("Icon") %>" alt="" width="16" height="16" /> <a href="/web/user/default.aspx?gradeid=<%# Eval("ID") %>"><%# Eval("Name") %></a> (<%# Eval("UCount") %>)</li></ItemTemplate></asp:Repeater></ul>
	<h3>统计</h3>
	<asp:Repeater id="rStat" runat="server"><ItemTemplate><ul>
		<li>主题: <%# Eval("Topics") %> 回复: <%# Eval("Replys") %></li>
		<li>专辑: <%# Eval("Specials") %> 会员: <%# Eval("Members") %></li>
		<li>文件: <%# Eval("Files") %> (<%# Eval("Files_Length") %>)</li>
		<li>公开: <%# Eval("Topics_Public") %> 待审: <%# Eval("Topics_Ready") %></li>
		<li>今日主题: <%# Eval("Today_Topics") %> 回复: <%# Eval("Today_Replys") %> 专辑: <%# Eval("Today_Specials") %> 会员: <%# Eval("Today_Members") %> 文件: <%# Eval("Today_Files") %></li>
	</ul></ItemTemplate></asp:Repeater>
</div>
