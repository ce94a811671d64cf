<%@ Application Codebehind="Global.asax.cs" Inherits="Allarel.MvcApplication" Language="C#" %>
