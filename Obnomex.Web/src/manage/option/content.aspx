<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Content" %>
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
		<h2>固定信息修改</h2>
		<form method="post" action="../service/option_action.aspx">
			<input type="hidden" name="Command" value="Content_Update" />
			<select id="lcFile" runat="server" onchange="location.href='content.aspx?lcFile='+this.value"></select><br />
			<textarea id="lcContent" runat="server" rows="20" cols="80"></textarea><br />
			<input type="submit" value="保存内容" />
		</form>
		<uc:footer runat="server" />
	</body>
</html>
