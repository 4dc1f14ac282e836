<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Sort_Detail" %>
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
		<h2><asp:Literal id="lgName" runat="server" /></h2>
		<p><asp:Literal id="lsPath" runat="server" /></p>
		<form method="post" action="../service/option_action.aspx" enctype="multipart/form-data">
			<input type="hidden" id="Command" runat="server" />
			<input type="hidden" id="sortid" runat="server" />
			<input type="hidden" id="parentid" runat="server" />
			<input type="hidden" id="iconurl" runat="server" />
			<table>
				<tr><td>名称</td><td><input type="text" id="name" runat="server" /></td></tr>
				<tr><td>标签</td><td><input type="text" id="tags" runat="server" /></td></tr>
				<tr><td>简介</td><td><textarea id="remark" runat="server"></textarea></td></tr>
				<tr><td>图标 (96x96)</td><td><input type="file" id="icon" runat="server" /></td></tr>
			</table>
			<input type="submit" id="bok" runat="server" />
		</form>
		<uc:footer runat="server" />
	</body>
</html>
