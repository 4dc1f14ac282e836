<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Topic.Post" %>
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
		<uc:parser Menu="topic" runat="server" />
		<div class="main">
			<h2>发表新主题</h2>
			<form method="post" action="../../service/topic_action.aspx">
				<input type="hidden" name="Command" value="Topic_Post" />
				<div>标题：<input type="text" id="title" runat="server" /></div>
				<div>分类：<select id="sortid" runat="server"></select></div>
				<div>标签：<input type="text" id="tags" runat="server" /> (以空格或逗号分隔)</div>
				<div>正文：<br /><textarea name="content" rows="15" cols="80"></textarea></div>
				<div>
					<label><input type="checkbox" name="ishtml" value="1" /> HTML</label>
					<label><input type="checkbox" name="jlogin" value="1" /> 登录后才可浏览</label>
					<label><input type="checkbox" name="jvisit" value="1" /> 禁止回复</label>
				</div>
				<input type="submit" value="发表" />
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
