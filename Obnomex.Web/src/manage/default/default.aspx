<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Default._Default" %>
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
		<uc:backer runat="server" Menu="default" />
		<uc:tooler runat="server" />
		<h2>站点信息</h2>
		<ul>
			<li>名称: <asp:Literal id="lcName" runat="server" /></li>
			<li>关键字: <asp:Literal id="lcKeys" runat="server" /></li>
			<li>简介: <asp:Literal id="lcIntroduce" runat="server" /></li>
			<li>版本: <asp:Literal id="lcVer" runat="server" /></li>
		</ul>
		<h2>今日统计</h2>
		<ul>
			<li>主题: <asp:Literal id="lsTodayTopics" runat="server" /></li>
			<li>回复: <asp:Literal id="lsTodayReplys" runat="server" /></li>
			<li>专辑: <asp:Literal id="lsTodaySpecials" runat="server" /></li>
			<li>会员: <asp:Literal id="lsTodayMembers" runat="server" /></li>
			<li>文件: <asp:Literal id="lsTodayFiles" runat="server" /></li>
		</ul>
		<h2>总计</h2>
		<ul>
			<li>主题: <asp:Literal id="lsTopics" runat="server" /> (公开: <asp:Literal id="lsTopicsPublic" runat="server" /> 待审: <asp:Literal id="lsTopicsReady" runat="server" />)</li>
			<li>回复: <asp:Literal id="lsReplys" runat="server" /></li>
			<li>专辑: <asp:Literal id="lsSpecials" runat="server" /></li>
			<li>会员: <asp:Literal id="lsMembers" runat="server" /></li>
			<li>文件: <asp:Literal id="lsFiles" runat="server" /> (<asp:Literal id="lsFilesLength" runat="server" />)</li>
		</ul>
		<p><a href="../service/option_action.aspx?Command=Refirshed_Summary">刷新摘要统计信息</a></p>
		<h2>最新消息</h2>
		<div><asp:Literal id="lcNews" runat="server" /></div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
