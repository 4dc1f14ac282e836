<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Grade" %>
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
		<h2>会员分组管理</h2>
		<p><a href="grade_detail.aspx">增加新会员分组</a></p>
		<table class="list">
			<tr><th>图标</th><th>名称</th><th>简介</th><th>会员数</th><th>默认</th><th>操作</th></tr>
			<asp:Repeater id="rGrade" runat="server">
				<ItemTemplate>
					<tr>
						<td><img src="<%# Eval("Icon") %>" alt="" width="32" height="32" /></td>
						<td><a href="grade_detail.aspx?gradeid=<%# Eval("ID") %>"><%# Eval("Name") %></a></td>
						<td><%# Eval("Remark") %></td>
						<td><a href="../user/default.aspx?gradeid=<%# Eval("ID") %>"><%# Eval("UCount") %></a></td>
						<td><%# (int)Eval("isDefault") == 1 ? "默认" : "<a href=\"../service/option_action.aspx?Command=Grade_Default&gradeid=" + Eval("ID") + "\">设为默认</a>" %></td>
						<td><a href="grade_detail.aspx?gradeid=<%# Eval("ID") %>">修改</a> <a href="../service/option_action.aspx?Command=Grade_Delete&gradeid=<%# Eval("ID") %>" onclick="return confirm('确定删除此会员分组吗？');">删除</a></td>
					</tr>
				</ItemTemplate>
			</asp:Repeater>
		</table>
		<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		<input type="hidden" id="Command" runat="server" />
		<input type="hidden" id="returnurl" runat="server" />
		<uc:footer runat="server" />
	</body>
</html>
