<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Control.defFocuer" %>
<div class="focuer"><%= Obnomex.Base.fileRead("/resource/templates/deffocuer.inc") %></div>
