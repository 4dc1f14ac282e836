<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Style.Style_Color" %>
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
		<uc:backer runat="server" Menu="style" />
		<div class="operant">
			<p><a href="default.aspx">页面布局</a> | <a href="style_color.aspx">色彩设置</a> | <a href="style_font.aspx">字体设置</a></p>
			<h2>色彩设置</h2>
			<form method="post" action="../service/style_action.aspx">
				<input type="hidden" name="Command" value="Style_Color" />
				<table class="table_grid">
					<tr><td>页面背景</td><td><input type="text" id="COLOR_BG_PAGE" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>头部背景</td><td><input type="text" id="COLOR_BG_HEADER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>头部搜索框</td><td><input type="text" id="COLOR_BG_HEADER_SEARCH_TEXT" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>头部菜单</td><td><input type="text" id="COLOR_BG_HEADER_MENU_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>头部菜单（鼠标指向）</td><td><input type="text" id="COLOR_BG_HEADER_MENU_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>子菜单</td><td><input type="text" id="COLOR_BG_SUBMENU" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>子菜单（鼠标指向）</td><td><input type="text" id="COLOR_BG_SUBMENU_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>主体</td><td><input type="text" id="COLOR_BG_BODIER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>底部</td><td><input type="text" id="COLOR_BG_FOOTER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>贴子标题栏</td><td><input type="text" id="COLOR_BG_TOPIC_HEADER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>贴子正文</td><td><input type="text" id="COLOR_BG_TOPIC_CONTENT" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>回贴</td><td><input type="text" id="COLOR_BG_TOPIC_REPLY" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>引用</td><td><input type="text" id="COLOR_BG_TOPIC_QUITE" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>专栏</td><td><input type="text" id="COLOR_BG_SPECIAL_HEADER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>投票</td><td><input type="text" id="COLOR_BG_TOPIC_VOTES" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>表格</td><td><input type="text" id="COLOR_BG_GRID" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>表格标题栏</td><td><input type="text" id="COLOR_BG_GRID_TH" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>工具栏</td><td><input type="text" id="COLOR_BG_TOOLS" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>分页</td><td><input type="text" id="COLOR_BG_PAGES" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>菜单</td><td><input type="text" id="COLOR_BG_MENU_LI" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>子菜单（专栏）</td><td><input type="text" id="COLOR_BG_MENU_SUB" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>版块分割线（上）</td><td><input type="text" id="COLOR_HR_TOP" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>版块分割线（下）</td><td><input type="text" id="COLOR_HR_BOTTOM" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>区块分割线（上）</td><td><input type="text" id="COLOR_HR1_TOP" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>区块分割线（下）</td><td><input type="text" id="COLOR_HR1_BOTTOM" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（全局）</td><td><input type="text" id="COLOR_BR_HEADER_MENU" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（菜单）</td><td><input type="text" id="COLOR_BR_SUBMENU" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（贴子标题栏）</td><td><input type="text" id="COLOR_BR_TOPIC_HEADER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（贴子正文）</td><td><input type="text" id="COLOR_BR_TOPIC_CONTENT" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（回贴）</td><td><input type="text" id="COLOR_BR_TOPIC_REPLY" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（引用）</td><td><input type="text" id="COLOR_BR_TOPIC_QUITE" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（投票左）</td><td><input type="text" id="COLOR_BR_TOPIC_VOTES_LEFT" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（投票右）</td><td><input type="text" id="COLOR_BR_TOPIC_VOTES_RIGHT" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（表格）</td><td><input type="text" id="COLOR_BR_GRID" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（表格单元格）</td><td><input type="text" id="COLOR_BR_GRID_TD" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>边框（头像）</td><td><input type="text" id="COLOR_BR_PHOTO" runat="server" onclick="do_open_color(this)" /></td></tr>
				</table>
				<p><input type="submit" id="Submit1" runat="server" value="保存设置" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
