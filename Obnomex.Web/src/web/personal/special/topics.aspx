<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Special.Topics" %>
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
			<h2><asp:Literal id="lsTitle" runat="server" /></h2>
			<input type="text" id="searchkey" runat="server" />
			<select id="sorder" runat="server"></select>
			<input type="hidden" id="Command" runat="server" />
			<input type="hidden" id="specialid" runat="server" />
			<input type="hidden" id="returnurl" runat="server" />
			<input type="hidden" id="pageid" runat="server" />
			<asp:Repeater id="rSpecial" runat="server" />
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
