<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Info._Base" %>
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
		<uc:parser runat="server" Menu="info" />
		<div class="main">
			<h2>修改基本资料</h2> <a href="safe.aspx">修改密码</a>
			<form method="post" action="../../service/personal_action.aspx" enctype="multipart/form-data">
				<input type="hidden" name="Command" value="Base_Update" />
				<p>昵称：<input type="text" id="nick" runat="server" /></p>
				<p>性别：<input type="radio" id="sex0" name="sex" value="0" runat="server" />男 <input type="radio" id="sex1" name="sex" value="1" runat="server" />女</p>
				<p>生日：<input type="text" id="birthday" onclick="calendar(this);" runat="server" /></p>
				<p>头像：<img id="preview" runat="server" width="96" height="96" /> <input type="file" id="header" runat="server" /> <a href="../../service/personal_action.aspx?Command=Header_Remove">删除头像</a></p>
				<p>心情：<input type="text" id="mood" runat="server" /></p>
				<p>个人简介：<textarea id="remark" runat="server" rows="5" cols="50"></textarea></p>
				<p><input type="submit" value="保存" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
