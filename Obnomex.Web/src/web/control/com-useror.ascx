<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Control.comUseror" %>
<div class="useror">
	<h3><asp:Literal id="luNick" runat="server" /></h3>
	<img id="luHeader" runat="server" alt="" width="64" height="64" />
	<ul>
		<li>性别: <asp:Literal id="luSex" runat="server" /> 年龄: <asp:Literal id="luAge" runat="server" /></li>
		<li>生日: <asp:Literal id="luBirthday" runat="server" /></li>
		<li>分组: <asp:Literal id="luGrade" runat="server" /></li>
		<li>主题: <asp:Literal id="luTopics" runat="server" /> 回复: <asp:Literal id="luReplys" runat="server" /></li>
		<li>最近登录: <asp:Literal id="luLast" runat="server" /></li>
		<li>心情: <asp:Literal id="luMood" runat="server" /></li>
		<li>简介: <asp:Literal id="luRemark" runat="server" /></li>
		<li><asp:Literal id="luSend" runat="server" /></li>
	</ul>
	<h3>专辑</h3>
	<ul><asp:Repeater id="rSpecials" runat="server"><ItemTemplate><li><a href="/web/special/detail.aspx?specialid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a> (<%# Eval("TCount") %>)</li></ItemTemplate></asp:Repeater></ul>
	<p><asp:Literal id="luSpecial" runat="server" /></p>
	<h3>共享文件</h3>
	<ul><asp:Repeater id="rFiles" runat="server"><ItemTemplate><li><a href="/web/file/download.aspx?fileid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a> (<%# Obnomex.Base.formatSize((long)Eval("Length")) %>)</li></ItemTemplate></asp:Repeater></ul>
	<p><asp:Literal id="luFile" runat="server" /></p>
</div>
