<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Topic.GetLink" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body onload="IWE_Link_Get_Files();">
		<h3>插入超链接</h3>
		<div>
			名称 <input type="text" id="searchkey" />
			<input type="button" value="我的文件" onclick="$('_pageid').value='1';IWE_Link_Get_Files();" />
			<input type="button" value="我的主题" onclick="$('_pageid').value='1';IWE_Link_Get_Topics();" />
		</div>
		<input type="hidden" id="_pageid" value="1" />
		<div id="_list"></div>
		<input type="button" value="插入选中的链接" onclick="IWE_Link_Insert();" /> <input type="button" value="关闭" onclick="window.close();" />
	</body>
</html>
