<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Special._Default" %>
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
		<uc:backer runat="server" Menu="special" />
		<div class="operant">
			<p><a href="default.aspx">全部专辑</a> | <a href="locks.aspx">锁定的专辑</a></p>
			<h2><asp:Literal id="lsUser" runat="server" />专辑</h2>
			<form method="get" action="default.aspx">
				<input type="hidden" id="userid" runat="server" />
				名称 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="Date Desc">最新创建</option>
					<option value="VCount Desc">浏览最多</option>
					<option value="TCount Desc">主题最多</option>
				</select>
				<input type="submit" value="搜索" />
			</form>
			<form name="fSpecial" method="post" action="../service/topic_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<input type="hidden" id="specialid" runat="server" />
				<table class="table_grid">
					<tr><th>选择</th><th>名称</th><th>类型</th><th>作者</th><th>浏览/主题</th><th>创建时间</th><th>操作</th></tr>
					<asp:Repeater id="rSpecial" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="Special" value="<%# Eval("ID") %>" /></td>
								<td><a href="../../web/special/detail.aspx?specialid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Name")) %></a></td>
								<td><%# Eval("Type_Name") %></td>
								<td><a href="default.aspx?userid=<%# Eval("UserID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Nick")) %></a></td>
								<td><%# Eval("VCount") %>/<%# Eval("TCount") %></td>
								<td><%# Eval("Date") %></td>
								<td><a href="detail.aspx?specialid=<%# Eval("ID") %>">编辑</a>
									<a href="#" onclick="return do_manage_command(document.forms['fSpecial'], 'Special_Lock', 'specialid', <%# Eval("ID") %>)">锁定</a></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				<input type="button" value="删除" onclick="do_manage_command(this.form, 'Special_Deletes', '', '', '确定要删除选中的专辑吗？')" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
