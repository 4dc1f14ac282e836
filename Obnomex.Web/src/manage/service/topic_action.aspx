<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Obnomex.Manage.Service.Topic_Action" %>
