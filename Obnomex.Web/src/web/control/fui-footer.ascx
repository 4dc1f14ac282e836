<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Control.fuiFooter" %>
<div class="footer">Obnomex</div>
