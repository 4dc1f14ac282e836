<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Sort" %>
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
		<h2>主题分类管理</h2>
		<p><asp:Literal id="lsPath" runat="server" /></p>
		<table class="list">
			<tr><th>名称</th><th>简介</th><th>标签</th><th>主题数</th><th>操作</th></tr>
			<asp:Repeater id="rSort" runat="server">
				<ItemTemplate>
					<tr>
						<td><a href="sort.aspx?parentid=<%# Eval("ID") %>"><%# Eval("Name") %></a></td>
						<td><%# Eval("Remark") %></td>
						<td><%# Eval("Tags") %></td>
						<td><%# Eval("TCount") %></td>
						<td>
							<a href="sort_detail.aspx?sortid=<%# Eval("ID") %>&parentid=<%# Eval("ParentID") %>">修改</a>
							<a href="sort_popem.aspx?sortid=<%# Eval("ID") %>&parentid=<%# Eval("ParentID") %>">权限<%# (int)Eval("ReadPopem") + (int)Eval("PostPopem") > 0 ? "(已限制)" : "" %></a>
							<a href="../service/option_action.aspx?Command=Sort_Delete&sortid=<%# Eval("ID") %>&parentid=<%# Eval("ParentID") %>" onclick="return confirm('确定删除此分类吗？');">删除</a>
						</td>
					</tr>
				</ItemTemplate>
			</asp:Repeater>
		</table>
		<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		<input type="hidden" id="Command" runat="server" />
		<input type="hidden" id="returnurl" runat="server" />
		<input type="hidden" id="parentid" runat="server" />
		<input type="button" id="badd" runat="server" />
		<uc:footer runat="server" />
	</body>
</html>
