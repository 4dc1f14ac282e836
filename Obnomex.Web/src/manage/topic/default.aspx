<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Topic._Default" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/manage/control/suiHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="backer" Src="~/manage/control/comBacker.ascx" %>
<%@ Register TagPrefix="uc" TagName="tooler" Src="~/manage/control/comTooler.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/manage/control/suiFooter.ascx" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<uc:header runat="server" />
		<uc:tooler runat="server" />
		<uc:backer runat="server" Menu="topic" />
		<div class="operant">
			<p><a href="default.aspx">已发布的主题</a> | <a href="ready.aspx">待审核的主题</a> | <a href="complaint.aspx">举报记录</a> | <a href="recycle.aspx">回收站</a></p>
			<h2>正在发布中的主题 <asp:Literal id="ltSort" runat="server" /> <asp:Literal id="ltUser" runat="server" /></h2>
			<form method="get" action="default.aspx">
				<input type="hidden" id="sortid" runat="server" />
				<input type="hidden" id="userid" runat="server" />
				标题或标签 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="PDate Desc">最新发表</option>
					<option value="RDate Desc">最新回复</option>
					<option value="VCount Desc">浏览最多</option>
					<option value="RCount Desc">回复最多</option>
					<option value="JCount Desc">推荐最多</option>
				</select>
				<input type="submit" value="搜索" />
			</form>
			<form method="post" action="../service/topic_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<table class="table_grid">
					<tr><th>选择</th><th>标题</th><th>作者</th><th>分类</th><th>发表时间</th><th>浏览/回复/推荐</th><th>操作</th></tr>
					<asp:Repeater id="rTopic" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="Topic" value="<%# Eval("ID") %>" /></td>
								<td><%# (int)Eval("isTop") == 1 ? "[置顶] " : "" %><a href="../../web/topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></td>
								<td><a href="default.aspx?userid=<%# Eval("UserID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Nick")) %></a></td>
								<td><%# Eval("Sort") %></td>
								<td><%# Eval("PDate") %></td>
								<td><%# Eval("VCount") %>/<%# Eval("RCount") %>/<%# Eval("JCount") %></td>
								<td><a href="detail.aspx?topicid=<%# Eval("ID") %>">编辑</a></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				<input type="button" value="置顶" onclick="do_manage_command(this.form, 'Topic_Setop')" />
				<input type="button" value="取消置顶" onclick="do_manage_command(this.form, 'Topic_Unsetop')" />
				<input type="button" value="删除" onclick="do_manage_command(this.form, 'Topic_Deletes', '', '', '确定要永久删除选中的主题吗？')" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
