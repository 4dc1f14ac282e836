<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Control.comBacker" %>
<div class="backer"><asp:Literal id="lHtml" runat="server" /></div>
