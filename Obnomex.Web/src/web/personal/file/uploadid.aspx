<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.File.uploadid" %>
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
			<h2>上传新文件</h2>
			<form method="post" action="uploadid.aspx" enctype="multipart/form-data">
				<input type="hidden" id="_upload_extensions" runat="server" />
				<input type="hidden" id="_upload_userid" runat="server" />
				<p><input type="file" name="file1" /></p>
				<p><input type="file" name="file2" /></p>
				<p><input type="file" name="file3" /></p>
				<p><input type="file" name="file4" /></p>
				<p><input type="file" name="file5" /></p>
				<p>允许上传的文件类型：<asp:Literal id="luExtension" runat="server" /></p>
				<p><input type="button" id="bupload" value="开始上传" runat="server" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
