<%@ Application Codebehind="Global.asax.cs" Inherits="ngoseng.MvcApplication" Language="C#" %>
