<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Invite._Default" %>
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
		<uc:parser Menu="invite" runat="server" />
		<div class="main">
			<h2>邀请函发送历史</h2>
			<a href="send.aspx">邀请好友加入</a>
			<form method="get" action="default.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				电子信箱或昵称 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="First Desc">按时间（新到旧）</option>
					<option value="First">按时间（旧到新）</option>
					<option value="Email">按电子信箱</option>
					<option value="Member Desc">已加入在前</option>
				</select>
				<input type="submit" value="查询" />
			</form>
			<input type="hidden" id="pageid" runat="server" />
			<table class="list">
				<tr><th>电子信箱</th><th>状态</th><th>昵称</th><th>时间</th></tr>
				<asp:Repeater id="rInvites" runat="server">
					<ItemTemplate>
						<tr>
							<td><%# Eval("Email") %></td>
							<td><%# (string)Eval("Member") == "" ? "未加入" : "已加入" %></td>
							<td><%# HttpUtility.HtmlEncode(Eval("Nick")) %></td>
							<td><%# Eval("First") %></td>
						</tr>
					</ItemTemplate>
				</asp:Repeater>
			</table>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
