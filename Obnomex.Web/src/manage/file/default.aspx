<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.File._Default" %>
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
		<uc:backer runat="server" Menu="file" />
		<div class="operant">
			<h2><asp:Literal id="lfUser" runat="server" />上传的文件</h2>
			<form method="get" action="default.aspx">
				<input type="hidden" id="userid" runat="server" />
				文件名 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="Date Desc">最新上传</option>
					<option value="Length Desc">文件最大</option>
					<option value="Name Asc">文件名</option>
				</select>
				<input type="submit" value="搜索" />
			</form>
			<form method="post" action="../service/file_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<table class="table_grid">
					<tr><th>选择</th><th>文件名</th><th>上传者</th><th>大小</th><th>共享</th><th>上传时间</th></tr>
					<asp:Repeater id="rFile" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="File" value="<%# Eval("ID") %>" /></td>
								<td><a href="<%# Eval("Normal") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a></td>
								<td><a href="default.aspx?userid=<%# Eval("UserID") %>"><%# HttpUtility.HtmlEncode(Eval("Author")) %></a></td>
								<td><%# Obnomex.Base.formatSize((long)Eval("Length")) %></td>
								<td><%# Eval("ShareName") %></td>
								<td><%# Eval("Date") %></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				<input type="button" value="删除" onclick="do_manage_command(this.form, 'File_Deletes', '', '', '确定要删除选中的文件吗？')" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
