<%@ Application Inherits="Obnomex.Global" Language="C#" %>
