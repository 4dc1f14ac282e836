<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Grade_Detail" %>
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
		<form method="post" action="../service/option_action.aspx" enctype="multipart/form-data">
			<input type="hidden" id="Command" runat="server" />
			<input type="hidden" id="gradeid" runat="server" />
			<input type="hidden" id="iconurl" runat="server" />
			<table>
				<tr><td>名称</td><td><input type="text" id="name" runat="server" /></td></tr>
				<tr><td>简介</td><td><textarea id="remark" runat="server"></textarea></td></tr>
				<tr><td>图标 (96x96)</td><td><input type="file" id="icon" runat="server" /></td></tr>
				<tr><td>会员权限</td><td>
					<input type="checkbox" id="canpost" value="1" runat="server" />发表主题
					<input type="checkbox" id="caninvite" value="1" runat="server" />发送邀请
					<input type="checkbox" id="canupload" value="1" runat="server" />上传文件
					<input type="checkbox" id="canattention" value="1" runat="server" />关注主题
				</td></tr>
				<tr><td>管理权限</td><td>
					<input type="checkbox" id="cantopic" value="1" runat="server" />主题管理
					<input type="checkbox" id="canspecial" value="1" runat="server" />专辑管理
					<input type="checkbox" id="canuser" value="1" runat="server" />会员管理
					<input type="checkbox" id="canfile" value="1" runat="server" />文件管理
					<input type="checkbox" id="canstyle" value="1" runat="server" />风格设置
					<input type="checkbox" id="canconfig" value="1" runat="server" />系统设置
				</td></tr>
				<tr><td>默认分组</td><td><input type="radio" id="isdefault1" name="isdefault" value="1" runat="server" />是 <input type="radio" id="isdefault2" name="isdefault" value="0" runat="server" />否</td></tr>
			</table>
			<input type="submit" id="bok" runat="server" />
		</form>
		<uc:footer runat="server" />
	</body>
</html>
