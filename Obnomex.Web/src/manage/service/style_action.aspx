<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Manage.Service.Style_Action" %>
