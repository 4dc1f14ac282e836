<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Style.DialogColor" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<asp:Literal id="lcHtml" runat="server" />
	</body>
</html>
