<%@ Page Language="C#" AutoEventWireup="false" Inherits="Obnomex.Web.File.Download" %>
