<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Special.Detail" %>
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
		<uc:parser Menu="special" runat="server" />
		<div class="main">
			<h2><asp:Literal id="lsTitle" runat="server" /></h2>
			<form method="post" action="../../service/topic_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="specialid" runat="server" />
				<p>专辑名称 <input type="text" id="name" runat="server" /></p>
				<p>专辑类型
					<input type="radio" id="type0" name="type" value="0" checked runat="server" /><label for="type0">连载,专题</label>
					<input type="radio" id="type1" name="type" value="1" runat="server" /><label for="type1">投票,辩论</label></p>
				<p>专辑介绍<br /><textarea id="content" rows="8" cols="60" runat="server"></textarea></p>
				<p><input type="submit" id="bok" runat="server" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
