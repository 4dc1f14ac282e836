<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.File._Default" %>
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
		<uc:parser Menu="file" runat="server" />
		<div class="main">
			<h2>我上传的文件</h2>
			<form method="get" action="default.aspx">
				文件名称 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="Date Desc">最近上传</option>
					<option value="Name">文件名称</option>
					<option value="Length Desc">文件大小</option>
				</select>
				<input type="submit" value="搜索" />
				<a href="uploadid.aspx">上传新文件</a>
			</form>
			<form method="post" action="../../service/file_action.aspx">
				<input type="hidden" id="Command" value="File_Delete" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<table class="list">
					<tr><th></th><th>文件</th><th>大小</th><th>共享</th><th>上传时间</th><th>操作</th></tr>
					<asp:Repeater id="rFile" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="File" value="<%# Eval("ID") %>" /></td>
								<td><a href="<%# Eval("Normal") %>"><%# HttpUtility.HtmlEncode((string)Eval("Name")) %></a></td>
								<td><%# Obnomex.Base.formatSize((long)Eval("Length")) %></td>
								<td><%# Eval("ShareName") %></td>
								<td><%# Eval("Date") %></td>
								<td><a href="detail.aspx?fileid=<%# Eval("ID") %>">修改</a></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				<input type="submit" value="删除" onclick="$('Command').value='File_Delete';" />
				<input type="submit" value="共享" onclick="$('Command').value='File_Share';" />
				<input type="submit" value="取消共享" onclick="$('Command').value='File_Noshare';" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
