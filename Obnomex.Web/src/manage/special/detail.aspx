<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Special.Detail" %>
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
		<uc:tooler runat="server" />
		<uc:backer runat="server" Menu="special" />
		<div class="operant">
			<h2><asp:Literal id="lsTitle" runat="server" /></h2>
			<form method="post" action="../service/topic_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="specialid" runat="server" />
				<p>名称 <input type="text" id="name" runat="server" size="40" /></p>
				<p>类型 <input type="radio" id="type0" name="type" value="0" runat="server" /> 连载,专题
					<input type="radio" id="type1" name="type" value="1" runat="server" /> 投票,辩论</p>
				<p><textarea id="content" runat="server" cols="80" rows="10"></textarea></p>
				<p><input type="submit" id="bok" runat="server" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
