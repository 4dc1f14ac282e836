<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Service.File_Action" %>
