<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Topic._Default" %>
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
			<h2>我发表的主题</h2>
			<p><a href="post.aspx">发表新主题</a> | <a href="myreply.aspx">我发表的回复</a> | <a href="attention.aspx">谁关注了我</a></p>
			<form method="get" action="default.aspx">
				标题或标签 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="PDate Desc">最新发表</option>
					<option value="PDate Asc">最早发表</option>
					<option value="VCount Desc">浏览最多</option>
					<option value="RCount Desc">回复最多</option>
					<option value="JCount Desc">推荐最多</option>
				</select>
				<input type="submit" value="搜索" />
			</form>
			<form method="post" action="../../service/topic_action.aspx">
				<input type="hidden" id="Command" value="Topic_Deletes" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<table class="list">
					<tr><th></th><th>标题</th><th>分类</th><th>状态</th><th>浏览/回复/推荐</th><th>发表时间</th></tr>
					<asp:Repeater id="rTopic" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="Topic" value="<%# Eval("ID") %>" /></td>
								<td><a href="../../topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></td>
								<td><%# Eval("Sort") %></td>
								<td><%# (int)Eval("State") == 1 ? "公开" : "待审" %></td>
								<td><%# Eval("VCount") %>/<%# Eval("RCount") %>/<%# Eval("JCount") %></td>
								<td><%# Eval("PDate") %></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				<input type="submit" value="删除选中的主题" onclick="return confirm('确定要永久删除选中的主题吗？');" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
