<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal._Default" %>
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
		<uc:parser runat="server" Menu="default" />
		<div class="main">
			<h2>我的资料</h2>
			<img id="lHeader" runat="server" width="96" height="96" />
			<p>昵称：<asp:Literal id="lNick" runat="server" />　等级：<asp:Literal id="lGrade" runat="server" /></p>
			<p>性别：<asp:Literal id="lSex" runat="server" />　年龄：<asp:Literal id="lAge" runat="server" />　生日：<asp:Literal id="lBirthday" runat="server" /></p>
			<p>心情：<asp:Literal id="lMood" runat="server" /></p>
			<p>上次登录：<asp:Literal id="lLast" runat="server" /></p>
			<p><a href="info/base.aspx">修改资料</a> <a href="info/safe.aspx">修改密码</a></p>
			<h2>我的统计</h2>
			<p>主题 <asp:Literal id="lMytopics" runat="server" />，回复 <asp:Literal id="lMyreplys" runat="server" />，专辑 <asp:Literal id="lMyspecials" runat="server" />，未读消息 <asp:Literal id="lMymessages" runat="server" />，新回复 <asp:Literal id="lNewreplys" runat="server" />，新推荐 <asp:Literal id="lNewjudges" runat="server" /></p>
			<h2>最新未读消息</h2>
			<ul>
				<asp:Repeater id="rmSummary" runat="server">
					<ItemTemplate>
						<li><a href="message/detail.aspx?messageid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Title")) %></a> <%# Eval("PDate") %></li>
					</ItemTemplate>
				</asp:Repeater>
			</ul>
			<h2>我的主题的最新推荐</h2>
			<ul>
				<asp:Repeater id="rmAttention" runat="server">
					<ItemTemplate>
						<li><a href="../topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# Eval("Title_Html") %></a> <a href="../user/user,<%# Eval("UserID") %>.aspx"><%# HttpUtility.HtmlEncode(Eval("Nick")) %></a> <%# Eval("PDate") %></li>
					</ItemTemplate>
				</asp:Repeater>
			</ul>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
