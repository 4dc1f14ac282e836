<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.File._Default" %>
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
				<tr><th></th><th>文件</th><th>大小</th><th>上传者</th><th>下载</th><th>上传时间</th></tr>
				<asp:Repeater id="rFiles" runat="server">
					<ItemTemplate>
						<tr>
							<td><%# (string)Eval("Mini") == "" ? "" : "<img src=\"" + Eval("Mini") + "\" />" %></td>
							<td><a href="download.aspx?fileid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Name")) %></a><br /><%# HttpUtility.HtmlEncode((string)Eval("Remark")) %></td>
							<td><%# Obnomex.Base.formatSize((long)Eval("Length")) %></td>
							<td><a href="default.aspx?userid=<%# Eval("UserID") %>"><%# HttpUtility.HtmlEncode(Eval("Author")) %></a></td>
							<td><%# Eval("DCount") %></td>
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
