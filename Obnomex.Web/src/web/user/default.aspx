<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.User._Default" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/web/control/fui-header.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/web/control/fui-footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="tooler" Src="~/web/control/com-tooler.ascx" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<uc:header runat="server" />
		<uc:tooler runat="server" />
		<div class="main">
			<h2><asp:Literal id="luTitle" runat="server" /></h2>
			<div class="order"><asp:Literal id="luOrder" runat="server" /> | <asp:Literal id="luLinks" runat="server" /></div>
			<table class="list">
				<tr><th>头像</th><th>昵称</th><th>性别/年龄</th><th>分组</th><th>主题/专辑/文件</th><th>最近登录</th></tr>
				<asp:Repeater id="rUsers" runat="server">
					<ItemTemplate>
						<tr>
							<td><img src="<%# Eval("Header") %>" alt="" width="32" height="32" /></td>
							<td><a href="/web/user/user,<%# Eval("ID") %>.aspx"><%# HttpUtility.HtmlEncode(Eval("Nick")) %></a></td>
							<td><%# Eval("SexName") %>/<%# Eval("Age") %></td>
							<td><a href="/web/user/default.aspx?gradeid=<%# Eval("GradeID") %>"><%# Eval("GradeName") %></a></td>
							<td><%# Eval("Topics") %>/<%# Eval("Specials") %>/<%# Eval("Files") %></td>
							<td><%# Eval("Last") %></td>
						</tr>
					</ItemTemplate>
				</asp:Repeater>
			</table>
			<div class="pages"><asp:Literal id="lStats" runat="server" /> <asp:Literal id="lPages" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
