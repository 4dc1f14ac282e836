<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Control.suiHeader" %>
<div class="header"><a href="/default.aspx">网站首页</a> | <a href="/manage/default/default.aspx">后台管理</a></div>
