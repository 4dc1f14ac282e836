<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Topic.Detail" %>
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
		<uc:backer runat="server" Menu="topic" />
		<div class="operant">
			<h2><asp:Literal id="ltTitle" runat="server" /></h2>
			<form method="post" action="../service/topic_action.aspx">
				<input type="hidden" name="Command" value="Topic_Modify" />
				<input type="hidden" id="returnurl" runat="server" />
				<input type="hidden" id="topicid" runat="server" />
				<p>标题 <input type="text" id="title" runat="server" size="60" />
					<input type="checkbox" id="bold" runat="server" value="1" /> 粗体
					颜色 <select id="color" runat="server">
						<option value="">默认</option>
						<option value="#FF0000">红色</option>
						<option value="#FF6600">橙色</option>
						<option value="#009900">绿色</option>
						<option value="#0000FF">蓝色</option>
						<option value="#990099">紫色</option>
						<option value="#969696">灰色</option>
					</select></p>
				<p>分类 <select id="sortid" runat="server"></select></p>
				<p>标签 <input type="text" id="tags" runat="server" size="40" /> (以逗号分隔)</p>
				<p><input type="checkbox" id="jlogin" runat="server" value="1" /> 登录后才能查看
					<input type="checkbox" id="jvisit" runat="server" value="1" /> 禁止回复</p>
				<p><textarea id="content" runat="server" cols="80" rows="16"></textarea></p>
				<p><input type="submit" value="保存主题" /></p>
			</form>
		</div>
		<uc:footer runat="server" />
	</body>
</html>
