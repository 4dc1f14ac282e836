<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Topic.Attention" %>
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
			<h2>谁关注了我</h2>
			<p><a href="default.aspx">我发表的主题</a> | <a href="myreply.aspx">我发表的回复</a></p>
			<form method="get" action="attention.aspx">
				从 <input type="text" id="fdate" onclick="calendar(this);" runat="server" />
				到 <input type="text" id="tdate" onclick="calendar(this);" runat="server" />
				<input type="submit" value="查看" />
			</form>
			<input type="hidden" id="Command" runat="server" />
			<input type="hidden" id="returnurl" runat="server" />
			<input type="hidden" id="pageid" runat="server" />
			<table class="list">
				<tr><th>会员</th><th>主题</th><th>时间</th></tr>
				<asp:Repeater id="rTopic" runat="server">
					<ItemTemplate>
						<tr>
							<td><a href="../../user/user,<%# Eval("UserID") %>.aspx"><%# HttpUtility.HtmlEncode(Eval("Nick")) %></a></td>
							<td><a href="../../topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></td>
							<td><%# Eval("PDate") %></td>
						</tr>
					</ItemTemplate>
				</asp:Repeater>
			</table>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
