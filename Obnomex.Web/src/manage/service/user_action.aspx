<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Service.User_Action" %>
