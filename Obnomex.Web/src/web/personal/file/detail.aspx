<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.File.Detail" %>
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
			<h2><asp:Literal id="lfTitle" runat="server" /></h2>
			<form method="post" action="../../service/file_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="fileid" runat="server" />
				<p>文件名称 <input type="text" id="name" runat="server" /></p>
				<p>是否共享
					<input type="radio" id="share1" name="share" value="1" runat="server" /><label for="share1">共享</label>
					<input type="radio" id="share0" name="share" value="0" runat="server" /><label for="share0">不共享</label></p>
				<p>文件说明<br /><textarea id="content" rows="6" cols="60" runat="server"></textarea></p>
				<p><input type="submit" id="bok" runat="server" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
