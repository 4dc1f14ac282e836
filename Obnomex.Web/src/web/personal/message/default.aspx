<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Message._Default" %>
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
		<uc:parser Menu="message" runat="server" />
		<div class="main">
			<h2>我收到的站内消息</h2>
			<form method="get" action="default.aspx">
				标题或发件人 <input type="text" id="searchkey" runat="server" /> <input type="submit" value="搜索" />
				<a href="post.aspx">发送新的站内消息</a>
			</form>
			<form method="post" action="../../service/message_action.aspx">
				<input type="hidden" id="Command" value="Delete" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<table class="list">
					<tr><th></th><th>标题</th><th>发件人</th><th>状态</th><th>时间</th></tr>
					<asp:Repeater id="rMessages" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="Message" value="<%# Eval("ID") %>" /></td>
								<td><a href="detail.aspx?messageid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Title")) %></a></td>
								<td><%# Eval("Sender") %></td>
								<td><%# (int)Eval("isRead") == 1 ? "已读" : "未读" %></td>
								<td><%# Eval("PDate") %></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				<input type="submit" value="删除选中的消息" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
