<%@ Application Codebehind="Global.asax.cs" Inherits="BrinoTor.MvcApplication" Language="C#" %>
