<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex._Default" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/web/control/fui-header.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/web/control/fui-footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="tooler" Src="~/web/control/com-tooler.ascx" %>
<%@ Register TagPrefix="uc" TagName="guider" Src="~/web/control/com-guider.ascx" %>
<%@ Register TagPrefix="uc" TagName="mender" Src="~/web/control/com-mender.ascx" %>
<%@ Register TagPrefix="uc" TagName="focuer" Src="~/web/control/def-focuer.ascx" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<uc:header runat="server" />
		<uc:tooler runat="server" />
		<div class="side"><uc:guider runat="server" /></div>
		<div class="side"><uc:mender runat="server" /></div>
		<div class="main">
			<uc:focuer runat="server" />
			<h2>最新主题</h2>
			<table class="list">
				<tr><th>标题</th><th>作者</th><th>分类</th><th>发表时间</th><th>浏览/回复/推荐</th></tr>
				<asp:Repeater id="rTopics" runat="server">
					<ItemTemplate>
						<tr>
							<td><a href="web/topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a></td>
							<td><a href="web/user/user,<%# Eval("UserID") %>.aspx"><%# HttpUtility.HtmlEncode(Eval("Nick")) %></a></td>
							<td><%# Eval("Sort") %></td>
							<td><%# Eval("PDate") %></td>
							<td><%# Eval("VCount") %>/<%# Eval("RCount") %>/<%# Eval("JCount") %></td>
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
