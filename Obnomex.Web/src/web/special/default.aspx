<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Special._Default" %>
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
			<h2><asp:Literal id="lsTitle" runat="server" /> - <asp:Literal id="lsOrder" runat="server" /></h2>
			<div class="links"><asp:Literal id="lsLinks" runat="server" /></div>
			<table class="list">
				<tr><th>专辑</th><th>类型</th><th>作者</th><th>主题</th><th>访问</th><th>创建时间</th></tr>
				<asp:Repeater id="rSpecials" runat="server">
					<ItemTemplate>
						<tr>
							<td><a href="detail.aspx?specialid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Name")) %></a><br /><%# Eval("Summary") %></td>
							<td><%# Eval("Type_Name") %></td>
							<td><a href="default.aspx?userid=<%# Eval("UserID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Nick")) %></a></td>
							<td><%# Eval("TCount") %></td>
							<td><%# Eval("VCount") %></td>
							<td><%# Eval("Date") %></td>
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
