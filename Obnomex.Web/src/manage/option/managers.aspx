<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.managers" %>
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
		<h2>系统管理员</h2>
		<form method="get" action="managers.aspx">
			<input type="hidden" id="pageid" runat="server" />
			<input type="text" id="searchkey" runat="server" />
			<select id="sorder" runat="server">
				<option value="U.Last Desc">按最后登录</option>
				<option value="U.ID Desc">按加入顺序</option>
				<option value="U.Email">按帐号</option>
				<option value="G.Name">按分组</option>
			</select>
			<input type="submit" value="排序" />
		</form>
		<form method="post" action="../service/option_action.aspx">
			<input type="hidden" id="Command" value="Manager_Grade" runat="server" />
			<input type="hidden" id="returnurl" runat="server" />
			<table class="list">
				<tr><th></th><th>帐号</th><th>昵称</th><th>分组</th><th>最后登录</th><th>日志</th></tr>
				<asp:Repeater id="rManager" runat="server">
					<ItemTemplate>
						<tr>
							<td><input type="checkbox" name="Manager" value="<%# Eval("ID") %>" /></td>
							<td><%# Eval("Email") %></td>
							<td><%# HttpUtility.HtmlEncode(Eval("Nick")) %></td>
							<td><%# Eval("Grade") %></td>
							<td><%# Eval("Last") %></td>
							<td><a href="logs.aspx?managerid=<%# Eval("ID") %>">管理日志</a></td>
						</tr>
					</ItemTemplate>
				</asp:Repeater>
			</table>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
			选中的管理员移到 <select id="gradeid" runat="server"></select> <input type="submit" value="确定" />
		</form>
		<h2>添加新的管理员</h2>
		<form method="post" action="../service/option_action.aspx">
			<input type="hidden" name="Command" value="Manager_Add" />
			会员帐号 <input type="text" id="email" runat="server" />
			分组 <select id="manage_grade" runat="server"></select>
			<input type="submit" id="badd" value="添加" runat="server" />
		</form>
		<uc:footer runat="server" />
	</body>
</html>
