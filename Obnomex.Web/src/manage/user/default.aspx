<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.User._Default" %>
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
		<uc:backer runat="server" Menu="user" />
		<div class="operant">
			<h2><asp:Literal id="luGrade" runat="server" />注册会员</h2>
			<form method="get" action="default.aspx">
				<input type="hidden" id="gradeid" runat="server" />
				Email 或昵称 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="U.Last Desc">最近登录</option>
					<option value="U.First Desc">最新注册</option>
					<option value="U.ID Asc">最早注册</option>
				</select>
				<input type="submit" value="搜索" />
			</form>
			<form method="post" action="../service/user_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<table class="table_grid">
					<tr><th>选择</th><th>Email</th><th>昵称</th><th>性别</th><th>分组</th><th>最后登录</th><th>主题/专辑/文件</th></tr>
					<asp:Repeater id="rUser" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="User" value="<%# Eval("ID") %>" /></td>
								<td><%# Eval("Email") %></td>
								<td><a href="../../web/user/detail.aspx?userid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Nick")) %></a></td>
								<td><%# Eval("SexName") %></td>
								<td><a href="default.aspx?gradeid=<%# Eval("GradeID") %>"><%# Eval("GradeName") %></a></td>
								<td><%# Eval("Last") %></td>
								<td><a href="../topic/default.aspx?userid=<%# Eval("ID") %>"><%# Eval("Topics") %></a>/<a href="../special/default.aspx?userid=<%# Eval("ID") %>"><%# Eval("Specials") %></a>/<a href="../file/default.aspx?userid=<%# Eval("ID") %>"><%# Eval("Files") %></a></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				移动到 <select id="togradeid" runat="server"></select>
				<input type="button" value="移动" onclick="do_manage_command(this.form, 'User_Grade')" />
				<input type="button" value="删除" onclick="do_manage_command(this.form, 'User_Deletes', '', '', '确定要删除选中的会员吗？')" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
