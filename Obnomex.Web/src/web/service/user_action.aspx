<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.Service.User_Action" %>
