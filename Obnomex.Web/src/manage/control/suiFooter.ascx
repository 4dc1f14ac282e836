<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Control.suiFooter" %>
<div class="footer">Obnomex 后台管理</div>
