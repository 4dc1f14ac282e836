<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option._Default" %>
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
		<h2>系统设置</h2>
		<ul>
			<li><a href="option.aspx">系统参数</a></li>
			<li><a href="content.aspx">固定信息</a></li>
			<li><a href="grade.aspx">会员分组</a></li>
			<li><a href="managers.aspx">系统管理员</a></li>
			<li><a href="logs.aspx">管理日志</a></li>
			<li><a href="sort.aspx">主题分类</a></li>
			<li><a href="tags.aspx">推荐标签</a></li>
		</ul>
		<h2>版本: <asp:Literal id="laVer" runat="server" /></h2>
		<div><asp:Literal id="laNews" runat="server" /></div>
		<uc:footer runat="server" />
	</body>
</html>
