<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Sort_Popem" %>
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
		<p><asp:Literal id="lsPath" runat="server" /></p>
		<form method="post" action="../service/option_action.aspx">
			<input type="hidden" id="Command" value="Sort_Popem" runat="server" />
			<input type="hidden" id="sortid" runat="server" />
			<input type="hidden" id="parentid" runat="server" />
			<p>可以阅读“<asp:Literal id="lsReadName" runat="server" />”的分组 (都不选则所有分组可以阅读):</p>
			<asp:Repeater id="rReadGrades" runat="server"><ItemTemplate><input type="checkbox" name="ReadGrade" value="<%# Eval("ID") %>" <%# (int)Eval("Checked") > 0 ? "checked=\"checked\"" : "" %> /><%# Eval("Name") %> </ItemTemplate></asp:Repeater>
			<p>可以发表到“<asp:Literal id="lsPostName" runat="server" />”的分组 (都不选则所有分组可以发表):</p>
			<asp:Repeater id="rPostGrades" runat="server"><ItemTemplate><input type="checkbox" name="PostGrade" value="<%# Eval("ID") %>" <%# (int)Eval("Checked") > 0 ? "checked=\"checked\"" : "" %> /><%# Eval("Name") %> </ItemTemplate></asp:Repeater>
			<p><input type="submit" id="bok" value="确定设置" runat="server" /></p>
		</form>
		<uc:footer runat="server" />
	</body>
</html>
