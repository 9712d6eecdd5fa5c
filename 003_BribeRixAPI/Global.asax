<%@ Application Codebehind="Global.asax.cs" Inherits="BribeRix.API.MvcApplication" Language="C#" %>
