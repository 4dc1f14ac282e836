<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Personal.Topic.GetMedia" %>
<html>
	<head>
		<asp:Literal id="luiTitle" runat="server" />
	</head>
	<body onload="IWE_Media_Get_Files();">
		<h3>插入多媒体</h3>
		<div>文件名称 <input type="text" id="searchkey" /> <input type="button" value="搜索" onclick="$('_pageid').value='1';IWE_Media_Get_Files();" /></div>
		<input type="hidden" id="_pageid" value="1" />
		<div id="_list"></div>
		<input type="button" value="插入选中的多媒体" onclick="IWE_Media_Insert();" /> <input type="button" value="关闭" onclick="window.close();" />
	</body>
</html>
