<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Obnomex.Web.Service.Topic_Action" %>
