<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Logs" %>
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
		<uc:backer runat="server" Menu="option" />
		<uc:tooler runat="server" />
		<h2>管理日志 <asp:Literal id="llNick" runat="server" /></h2>
		<form method="get" action="logs.aspx">
			<input type="hidden" name="managerid" value="<%= Obnomex.Base.toInt(Request.Params["managerid"]) %>" />
			<input type="hidden" id="pageid" runat="server" />
			<input type="hidden" id="returnurl" runat="server" />
			从 <input type="text" id="fdate" onclick="calendar(this);" runat="server" /> 到 <input type="text" id="tdate" onclick="calendar(this);" runat="server" />
			<input type="submit" value="查看" />
		</form>
		<table class="list">
			<tr><th>管理员</th><th>操作</th><th>IP</th><th>时间</th></tr>
			<asp:Repeater id="rLogs" runat="server">
				<ItemTemplate>
					<tr>
						<td><%# HttpUtility.HtmlEncode(Eval("Nick")) %></td>
						<td><%# Eval("Log") %></td>
						<td><%# Eval("Ip") %></td>
						<td><%# Eval("Date") %></td>
					</tr>
				</ItemTemplate>
			</asp:Repeater>
		</table>
		<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		<uc:footer runat="server" />
	</body>
</html>
