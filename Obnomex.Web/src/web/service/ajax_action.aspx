<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Obnomex.Web.Service.Ajax_Action" %><asp:Literal id="lHtml" runat="server" />
