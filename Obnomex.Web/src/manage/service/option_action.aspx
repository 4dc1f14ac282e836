<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Obnomex.Manage.Service.Option_Action" %>
