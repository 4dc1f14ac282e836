<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.File.Result" %>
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
		<uc:parser Menu="file" runat="server" />
		<div class="main">
			<h2><img id="tfIcon" runat="server" /> <asp:Literal id="tfTitle" runat="server" /></h2>
			<ul><asp:Literal id="tfMessage" runat="server" /></ul>
			<p><a href="default.aspx">我上传的文件</a> <a href="uploadid.aspx">继续上传</a></p>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
