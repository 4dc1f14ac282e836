<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Invite.Send" %>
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
		<uc:parser Menu="invite" runat="server" />
		<div class="main">
			<h2>邀请好友加入</h2>
			<form method="post" action="../../service/personal_action.aspx">
				<input type="hidden" name="Command" value="Invite_Send" />
				<div>好友的电子信箱（每行一个，或以分号分隔）：<br /><textarea id="email" rows="4" cols="60" runat="server"></textarea></div>
				<div>标题：<input type="text" id="title" size="60" runat="server" /></div>
				<div>内容（{0} 为邀请码，{1} 为电子信箱）：<br /><textarea id="content" rows="12" cols="60" runat="server"></textarea></div>
				<input type="submit" value="发送邀请函" />
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
