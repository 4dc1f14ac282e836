<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Obnomex.Web.Service.Personal_Action" %>
