<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Tags" %>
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
		<h2>推荐标签管理</h2>
		<form method="post" action="../service/option_action.aspx">
			<input type="hidden" id="returnurl" runat="server" />
			<input type="hidden" id="pageid" runat="server" />
			<asp:DataList id="rTag" runat="server" RepeatColumns="5">
				<ItemTemplate><input type="checkbox" name="Tag" value="<%# Eval("ID") %>" /><%# Eval("Name_Html") %> (<%# Eval("TCount") %>)</ItemTemplate>
			</asp:DataList>
			<p><asp:Literal id="lStat" runat="server" /></p>
			<p>选中的标签: <button type="submit" name="Command" value="Tag_Unvouch">取消推荐</button></p>
			<p>
				<input type="checkbox" name="bold" value="1" />加粗
				颜色 <input type="text" name="color" />
				大小 <select name="size"><option value="0">默认</option><option value="1">1</option><option value="2">2</option><option value="3">3</option><option value="4">4</option><option value="5">5</option></select>
				<button type="submit" name="Command" value="Tag_Style">修改样式</button>
			</p>
		</form>
		<h2>推荐新标签</h2>
		<form method="post" action="../service/option_action.aspx">
			<input type="hidden" id="Command" value="Tag_Vouch" runat="server" />
			<textarea id="newtags" runat="server" rows="4" cols="60"></textarea> (多个标签用空格或逗号分开)<br />
			<input type="submit" value="推荐" />
		</form>
		<uc:footer runat="server" />
	</body>
</html>
