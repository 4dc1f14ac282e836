<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Service.File_Action" %>
