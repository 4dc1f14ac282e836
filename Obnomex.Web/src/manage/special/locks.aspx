<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Special.Locks" %>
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
		<uc:backer runat="server" Menu="special" />
		<div class="operant">
			<p><a href="default.aspx">全部专辑</a> | <a href="locks.aspx">锁定的专辑</a></p>
			<h2>锁定的专辑</h2>
			<form name="fLocks" method="post" action="../service/topic_action.aspx">
				<input type="hidden" id="Command" runat="server" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="pageid" runat="server" />
				<input type="hidden" id="userid" runat="server" />
				<input type="hidden" name="specialid" />
				<table class="table_grid">
					<tr><th>名称</th><th>主题数</th><th>操作</th></tr>
					<asp:Repeater id="rSpecial" runat="server">
						<ItemTemplate>
							<tr>
								<td><a href="../../web/special/detail.aspx?specialid=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode((string)Eval("Name")) %></a></td>
								<td><%# Eval("TCount") %></td>
								<td><a href="#" onclick="return do_manage_command(document.forms['fLocks'], 'Special_Unlock', 'specialid', <%# Eval("ID") %>)">取消锁定</a></td>
							</tr>
						</ItemTemplate>
					</asp:Repeater>
				</table>
			</form>
			<div class="pages"><asp:Literal id="lStat" runat="server" /></div>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
