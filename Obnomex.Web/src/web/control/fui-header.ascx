<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Control.fuiHeader" %>
<div class="header">
	<a href="/default.aspx">首页</a> |
	<a href="/web/topic/default.aspx">主题</a> |
	<a href="/web/user/default.aspx">会员</a> |
	<a href="/web/topic/sorts.aspx">分类</a> |
	<a href="/web/topic/tags.aspx">标签</a> |
	<a href="/web/topic/calendar.aspx">日历</a> |
	<a href="/web/special/default.aspx">专辑</a> |
	<a href="/web/file/default.aspx">文件</a> |
	<a href="/web/personal/topic/post.aspx">发表主题</a>
	<form method="get" action="/web/topic/search.aspx"><input type="text" name="skey" /> <input type="submit" value="搜索" /></form>
</div>
