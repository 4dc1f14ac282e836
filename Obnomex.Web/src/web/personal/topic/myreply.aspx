<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Topic.MyReply" %>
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
		<uc:parser Menu="topic" runat="server" />
		<div class="main">
			<h2>我发表的回复</h2>
			<p><a href="default.aspx">我发表的主题</a> | <a href="attention.aspx">谁关注了我</a></p>
			<form method="get" action="myreply.aspx">
				标题或标签 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="RDate Desc">最新回复</option>
					<option value="RDate Asc">最早回复</option>
					<option value="VCount Desc">浏览最多</option>
					<option value="RCount Desc">回复最多</option>
				</select>
				<input type="submit" value="搜索" />
			</form>
			<input type="hidden" id="Command" runat="server" />
			<input type="hidden" id="returnurl" runat="server" />
			<input type="hidden" id="pageid" runat="server" />
			<table class="list">
				<tr><th>主题</th><th>分类</th><th>浏览/回复/推荐</th><th>最后回复</th></tr>
				<asp:Repeater id="rReply" runat="server">
					<ItemTemplate>
						<tr>
							<td><a href="../../topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></td>
							<td><%# Eval("Sort") %></td>
							<td><%# Eval("VCount") %>/<%# Eval("RCount") %>/<%# Eval("JCount") %></td>
							<td><%# Eval("RDate") %></td>
						</tr>
					</ItemTemplate>
				</asp:Repeater>
			</table>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
