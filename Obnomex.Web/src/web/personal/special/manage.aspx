<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Special.Manage" %>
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
				<input type="hidden" id="Command" value="Special_Topic_Delete" runat="server" />
				<input type="hidden" id="specialid" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<input type="hidden" id="topicsid" runat="server" />
				<select id="sorder" runat="server" onchange="location.href='manage.aspx?specialid='+$('specialid').value+'&sorder='+this.value;">
					<option value="Date Desc">最近加入</option>
					<option value="Date">最早加入</option>
					<option value="Votes Desc">最多投票</option>
				</select>
				<table class="list">
					<tr><th></th><th>主题</th><th>票数</th><th>加入时间</th></tr>
					<asp:Repeater id="rTopic" runat="server">
						<ItemTemplate>
							<tr>
								<td><input type="checkbox" name="Topic" value="<%# Eval("ID") %>" /></td>
								<td><a href="../../topic/detail.aspx?topicid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Title")) %></a></td>
								<td><%# Eval("VCount") %></td>
								<td><%# Eval("PDate") %></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
				<input type="submit" value="移除选中的主题" onclick="$('Command').value='Special_Topic_Delete';" />
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /> <asp:Literal id="lPage" runat="server" /></div>
			<h3>添加主题</h3>
			<input type="hidden" id="_pageid" value="1" />
			<div id="_topics"></div>
			<input type="button" value="添加选中的主题" onclick="do_special_entry();" />
			<script language="javascript">do_special_mytopic();</script>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
