<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Control.comPerser" %>
<div class="parser"><asp:Literal id="lHtml" runat="server" /></div>
