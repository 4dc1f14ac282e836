<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Control.comTooler" %>
<div class="tooler"><asp:Literal id="lPerson" runat="server" /></div>
<asp:Literal id="lStatus" runat="server" />
