<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Topic.Detail" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/web/control/fui-header.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/web/control/fui-footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="tooler" Src="~/web/control/com-tooler.ascx" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body>
		<uc:header runat="server" />
		<uc:tooler runat="server" />
		<div class="main">
			<div class="path"><a href="/default.aspx">首页</a><asp:Literal id="ltSortPath" runat="server" /> -&gt; <asp:Literal id="ltTopicName" runat="server" /></div>
			<h2><asp:Literal id="ltTitle" runat="server" /></h2>
			<p>作者: <asp:Literal id="ltAuthor" runat="server" /> | 分类: <asp:Literal id="ltSort" runat="server" /> | 发表: <asp:Literal id="ltPDate" runat="server" /> | 浏览: <asp:Literal id="ltVisit" runat="server" /></p>
			<div class="content"><asp:Literal id="ltContent" runat="server" /></div>
			<p>标签: <asp:Literal id="ltTags" runat="server" /></p>
			<p><asp:Literal id="ltReply" runat="server" /> <asp:Literal id="ltJugde" runat="server" /><asp:Literal id="ltManage" runat="server" /></p>
			<asp:Repeater id="rReplys" runat="server">
				<ItemTemplate>
					<div class="reply">
						<p><%# Obnomex.Components.Plus.Common.Topic_Positin_Text(Container.ItemIndex, 12) %> 楼 <a href="/web/user/user,<%# Eval("UserID") %>.aspx" onmouseover="show_user_card(this, <%# Eval("UserID") %>);" onmouseout="hide_user_card(<%# Eval("UserID") %>);"><%# HttpUtility.HtmlEncode((string)Eval("Nick")) %></a> <%# Eval("PDate") %><%# Obnomex.Components.Plus.Common.Topic_Manage_Link(Eval("UserID"), Request.Params["topicid"], Eval("ID")) %> <a href="#reply" onclick="$('quiteid').value='<%# Eval("ID") %>';">引用</a></p>
						<div class="content"><%# Eval("Content") %></div>
					</div>
				</ItemTemplate>
			</asp:Repeater>
			<div class="pages"><asp:Literal id="lStats" runat="server" /> <asp:Literal id="lPages" runat="server" /></div>
			<div id="pReply" runat="server"><a name="reply"></a>
				<form method="post" action="/web/service/topic_action.aspx">
					<input type="hidden" name="Command" value="Topic_Reply" />
					<input type="hidden" id="topicid" runat="server" />
					<input type="hidden" id="quiteid" runat="server" />
					<textarea name="content" rows="10" cols="80"></textarea><br />
					<label><input type="checkbox" name="ishtml" value="1" /> HTML</label>
					<input type="submit" value="回复" />
				</form>
			</div>
		</div>
		<uc:footer runat="server" />
		<asp:Literal id="luiFooter" runat="server" />
	</body>
</html>
