<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Member.Invite" %>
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
			<%= Obnomex.Base.fileRead("/resource/templates/getinvite.inc") %>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
