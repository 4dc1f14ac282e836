<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Special._Default" %>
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
		<uc:parser Menu="special" runat="server" />
		<div class="main">
			<h2>我创建的专辑</h2>
			<form method="get" action="default.aspx">
				专辑名称 <input type="text" id="searchkey" runat="server" />
				<select id="sorder" runat="server">
					<option value="Date Desc">最新创建</option>
					<option value="TCount Desc">最多主题</option>
					<option value="VCount Desc">最多访问</option>
				</select>
				<input type="submit" value="搜索" />
				<a href="detail.aspx">创建新专辑</a>
			</form>
			<form method="post" action="../../service/topic_action.aspx">
				<input type="hidden" id="Command" value="Special_Delete" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<table class="list">
					<tr><th>专辑</th><th>类型</th><th>主题</th><th>访问</th><th>创建时间</th><th>操作</th></tr>
					<asp:Repeater id="rSpecial" runat="server">
						<ItemTemplate>
							<tr>
								<td><a href="../../special/detail.aspx?specialid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Name")) %></a></td>
								<td><%# Eval("Type_Name") %></td>
								<td><%# Eval("TCount") %></td>
								<td><%# Eval("VCount") %></td>
								<td><%# Eval("Date") %></td>
								<td><a href="detail.aspx?specialid=<%# Eval("ID") %>">修改</a> <a href="manage.aspx?specialid=<%# Eval("ID") %>">主题管理</a> <button type="submit" name="specialid" value="<%# Eval("ID") %>">删除</button></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
