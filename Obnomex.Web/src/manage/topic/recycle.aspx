<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Topic.Recycle" %>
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
			<h2>主题回收站</h2>
			<form name="fRecycle" method="post" action="../service/topic_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<input type="hidden" id="topicid" runat="server" />
				<table class="table_grid">
					<tr><th>主题</th><th>理由</th><th>删除时间</th><th>操作</th></tr>
					<asp:Repeater id="rTopic" runat="server">
						<ItemTemplate>
							<tr>
								<td><a href="../../web/topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Title")) %></a></td>
								<td><%# Eval("Title_Html") %></td>
								<td><%# Eval("PDate") %></td>
								<td>
									<a href="#" onclick="return do_manage_command(document.forms['fRecycle'], 'Topic_Unrecycle', 'topicid', <%# Eval("ID") %>)">还原</a>
									<a href="#" onclick="return do_manage_command(document.forms['fRecycle'], 'Topic_Remove', 'topicid', <%# Eval("ID") %>, '确定要彻底删除此主题吗？')">彻底删除</a>
								</td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
