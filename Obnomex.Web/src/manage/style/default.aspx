<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Style._Default" %>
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
			<h2>页面布局</h2>
			<form method="post" action="../service/style_action.aspx" enctype="multipart/form-data">
				<input type="hidden" name="Command" value="Style_Common" />
				<p>页面宽度 <input type="text" id="WIDTH_PAGE" runat="server" /> (如 100% 或 960px)</p>
				<p>对齐方式
					<input type="radio" id="ALIGN_PAGE_0" name="ALIGN_PAGE" value="left" runat="server" /> 居左
					<input type="radio" id="ALIGN_PAGE_1" name="ALIGN_PAGE" value="center" runat="server" /> 居中
					<input type="radio" id="ALIGN_PAGE_2" name="ALIGN_PAGE" value="right" runat="server" /> 居右</p>
				<p>页面背景
					<input type="radio" id="BACKGROUND_0" name="BACKGROUND" value="0" runat="server" /> 无
					<input type="radio" id="BACKGROUND_1" name="BACKGROUND" value="1" runat="server" /> 有</p>
				<p>头部布局
					<input type="radio" id="HEADER_LAYOUT_0" name="HEADER_LAYOUT" value="0" runat="server" /> 标志在左，菜单在右
					<input type="radio" id="HEADER_LAYOUT_1" name="HEADER_LAYOUT" value="1" runat="server" /> 标志在右，菜单在左</p>
				<p>三栏布局
					<input type="radio" id="CENTER_LAYOUT_0" name="CENTER_LAYOUT" value="0" runat="server" /> 左栏、正文、右栏
					<input type="radio" id="CENTER_LAYOUT_1" name="CENTER_LAYOUT" value="1" runat="server" /> 两栏在左，正文在右
					<input type="radio" id="CENTER_LAYOUT_2" name="CENTER_LAYOUT" value="2" runat="server" /> 正文在左，两栏在右</p>
				<p>网站标志 <input type="file" id="LOGO_IMAGE" runat="server" /></p>
				<p><input type="submit" id="bok" runat="server" value="保存设置" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
