<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Message.Contact" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body onload="contact_load();">
		<h2>选择收件人</h2>
		<div>
			<label><input type="radio" name="method" value="Latest" checked="checked" onclick="$('_pageid').value='1';get_user_list();" />最近联系人</label>
			<label><input type="radio" name="method" value="Regular" onclick="$('_pageid').value='1';get_user_list();" />常用联系人</label>
			<label><input type="radio" name="method" value="Grader" onclick="$('_pageid').value='1';get_user_list();" />同组会员</label>
			<label><input type="radio" name="method" id="_nick" value="Nick" />按昵称</label>
			<input type="text" id="searchkey" runat="server" /> <input type="button" value="查找" onclick="$('_nick').checked=true;$('_pageid').value='1';get_user_list();" />
			<input type="hidden" id="_pageid" value="1" />
		</div>
		<div id="_userlist"></div>
		<div>已选：<span id="_chosen"></span></div>
		<input type="button" value="确定" onclick="contact_done();" /> <input type="button" value="取消" onclick="window.close();" />
	</body>
</html>
