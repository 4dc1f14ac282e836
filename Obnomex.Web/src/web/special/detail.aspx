<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Special.Detail" %>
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
			<div class="path"><a href="default.aspx">主题专辑</a> &gt; <asp:Literal id="lsSpecialPath" runat="server" /></div>
			<h2><asp:Literal id="lsTitle" runat="server" /></h2>
			<div>作者 <asp:Literal id="lsAuthor" runat="server" /> 类型 <asp:Literal id="lsType" runat="server" /> 创建时间 <asp:Literal id="lsDate" runat="server" /> 总票数 <asp:Literal id="lsVotes" runat="server" /></div>
			<div class="content"><asp:Literal id="lsContent" runat="server" /></div>
			<table class="list">
				<asp:Repeater id="rTopics1" runat="server">
					<HeaderTemplate><tr><th>标题</th><th>作者</th><th>分类</th><th>发表时间</th><th>浏览/回复</th></tr></HeaderTemplate>
					<ItemTemplate>
						<tr>
							<td><a href="../topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></td>
							<td><%# HttpUtility.HtmlEncode((string)Eval("Nick")) %></td>
							<td><%# Eval("Sort") %></td>
							<td><%# Eval("PDate") %></td>
							<td><%# Eval("VCount") %>/<%# Eval("RCount") %></td>
						</tr>
					</ItemTemplate>
				</asp:Repeater>
				<asp:Repeater id="rTopics2" runat="server">
					<HeaderTemplate><tr><th>项目</th><th>作者</th><th>票数</th><th>投票</th></tr></HeaderTemplate>
					<ItemTemplate>
						<tr>
							<td><a href="../topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></td>
							<td><%# HttpUtility.HtmlEncode((string)Eval("Nick")) %></td>
							<td><%# Eval("Votes") %></td>
							<td><a href="javascript:do_special_judge(<%# Eval("isTop") %>, <%# Eval("ID") %>);">投一票</a></td>
						</tr>
					</ItemTemplate>
				</asp:Repeater>
			</table>
			<div class="pages"><asp:Literal id="lStats" runat="server" /> <asp:Literal id="lPages" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
