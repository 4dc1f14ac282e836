<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Style.Style_Font" %>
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
			<h2>字体设置</h2>
			<form method="post" action="../service/style_action.aspx">
				<input type="hidden" name="Command" value="Style_Font" />
				<table class="table_grid">
					<tr><td>页面文字</td><td><input type="text" id="COLOR_FONT_PAGE" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>默认字体</td><td><input type="text" id="FONT_PAGE_DEFAULT" runat="server" /></td></tr>
					<tr><td>标题字体</td><td><input type="text" id="FONT_PAGE_TITLE" runat="server" /></td></tr>
					<tr><td>正文字体</td><td><input type="text" id="FONT_PAGE_CONTENT" runat="server" /></td></tr>
					<tr><td>主题栏字体（H1）</td><td><input type="text" id="FONT_PAGE_H1" runat="server" /></td></tr>
					<tr><td>主题栏</td><td><input type="text" id="COLOR_FONT_H1" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>分页</td><td><input type="text" id="COLOR_FONT_H11" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>专栏标题字体（H2）</td><td><input type="text" id="FONT_PAGE_H2" runat="server" /></td></tr>
					<tr><td>专栏标题</td><td><input type="text" id="COLOR_FONT_H2" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>子菜单字体（H3）</td><td><input type="text" id="FONT_PAGE_H3" runat="server" /></td></tr>
					<tr><td>子菜单</td><td><input type="text" id="COLOR_FONT_H3" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>子菜单汉字</td><td><input type="text" id="COLOR_FONT_H31" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>子菜单列表点</td><td><input type="text" id="COLOR_FONT_LI3" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>用户名</td><td><input type="text" id="COLOR_FONT_LEBEL" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>提示</td><td><input type="text" id="COLOR_FONT_HINT" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>时间</td><td><input type="text" id="COLOR_FONT_HINT1" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接</td><td><input type="text" id="COLOR_FONT_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接（鼠标指向）</td><td><input type="text" id="COLOR_FONT_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 b1</td><td><input type="text" id="COLOR_FONT_B1_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 b1（鼠标指向）</td><td><input type="text" id="COLOR_FONT_B1_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 b2</td><td><input type="text" id="COLOR_FONT_B2_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 b2（鼠标指向）</td><td><input type="text" id="COLOR_FONT_B2_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 b2（已访问）</td><td><input type="text" id="COLOR_FONT_B2_VISITED" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 b2（按下）</td><td><input type="text" id="COLOR_FONT_B2_ACTIVE" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 w1</td><td><input type="text" id="COLOR_FONT_W1_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 w1（鼠标指向）</td><td><input type="text" id="COLOR_FONT_W1_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 w2</td><td><input type="text" id="COLOR_FONT_W2_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 w2（鼠标指向）</td><td><input type="text" id="COLOR_FONT_W2_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 g1</td><td><input type="text" id="COLOR_FONT_G1_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 g1（鼠标指向）</td><td><input type="text" id="COLOR_FONT_G1_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 g2</td><td><input type="text" id="COLOR_FONT_G2_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>链接 g2（鼠标指向）</td><td><input type="text" id="COLOR_FONT_G2_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>一级菜单</td><td><input type="text" id="COLOR_FONT_HEADER_MENU_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>一级菜单（鼠标指向）</td><td><input type="text" id="COLOR_FONT_HEADER_MENU_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>二级菜单</td><td><input type="text" id="COLOR_FONT_SUBMENU_A" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>二级菜单（鼠标指向）</td><td><input type="text" id="COLOR_FONT_SUBMENU_HOVER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>成员组</td><td><input type="text" id="COLOR_FONT_PERSON_SPAN" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>版权</td><td><input type="text" id="COLOR_FONT_FOOTER_SPAN" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>菜单</td><td><input type="text" id="COLOR_FONT_MENU_LI" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>菜单（选中）</td><td><input type="text" id="COLOR_FONT_MENU_SELECTED" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>贴子标题</td><td><input type="text" id="COLOR_FONT_TOPIC_TITLE" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>贴子附言</td><td><input type="text" id="COLOR_FONT_TOPIC_AFFIX" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>贴子正文</td><td><input type="text" id="COLOR_FONT_TOPIC_BODIER" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>投票</td><td><input type="text" id="COLOR_FONT_TOPIC_VOTES" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>表格标题栏</td><td><input type="text" id="COLOR_FONT_GRID_TH" runat="server" onclick="do_open_color(this)" /></td></tr>
					<tr><td>表格内容</td><td><input type="text" id="COLOR_FONT_PAGE_TD" runat="server" onclick="do_open_color(this)" /></td></tr>
				</table>
				<p><input type="submit" id="Submit1" runat="server" value="保存设置" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
