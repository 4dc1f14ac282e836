<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Option.Option" %>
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
		<h2>设置系统参数</h2>
		<form method="post" action="../service/option_action.aspx">
			<input type="hidden" name="Command" value="Option_Update" />
			<table>
				<tr><td>系统名称</td><td><input type="text" id="name" runat="server" /></td></tr>
				<tr><td>关键字</td><td><input type="text" id="keys" runat="server" /></td></tr>
				<tr><td>简介</td><td><textarea id="introduce" runat="server"></textarea></td></tr>
				<tr><td>数据库路径</td><td><input type="text" id="datapath" runat="server" /></td></tr>
				<tr><td>数据库密码</td><td><input type="text" id="datapass" runat="server" /></td></tr>
				<tr><td>只允许邀请注册</td><td><input type="radio" id="onlyinvite1" name="onlyinvite" value="0" runat="server" />是 <input type="radio" id="onlyinvite2" name="onlyinvite" value="1" runat="server" />否</td></tr>
				<tr><td>主题需要审核</td><td><input type="radio" id="auditing1" name="auditing" value="0" runat="server" />是 <input type="radio" id="auditing2" name="auditing" value="1" runat="server" />否</td></tr>
				<tr><td>发表间隔(秒)</td><td><input type="text" id="timespan" runat="server" /></td></tr>
				<tr><td>上传路径</td><td><input type="text" id="uodpath" runat="server" /></td></tr>
				<tr><td>上传块大小</td><td><input type="text" id="uodblock" runat="server" /></td></tr>
				<tr><td>允许上传的扩展名</td><td><input type="text" id="uodextension" runat="server" /></td></tr>
				<tr><td>SMTP 服务器</td><td><input type="text" id="smtpserver" runat="server" /></td></tr>
				<tr><td>发信地址</td><td><input type="text" id="smtpemail" runat="server" /></td></tr>
				<tr><td>SMTP 帐号</td><td><input type="text" id="smtpaccount" runat="server" /></td></tr>
				<tr><td>SMTP 密码</td><td><input type="text" id="smtppassword" runat="server" /></td></tr>
				<tr><td>SMTP 需要验证</td><td><input type="radio" id="smtpvalidate1" name="smtpvalidate" value="0" runat="server" />是 <input type="radio" id="smtpvalidate2" name="smtpvalidate" value="1" runat="server" />否</td></tr>
				<tr><td>注册成功发送邮件</td><td><input type="radio" id="smtpjoin1" name="smtpjoin" value="0" runat="server" />是 <input type="radio" id="smtpjoin2" name="smtpjoin" value="1" runat="server" />否</td></tr>
			</table>
			<input type="submit" value="保存设置" />
		</form>
		<uc:footer runat="server" />
	</body>
</html>
