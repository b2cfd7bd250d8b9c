<%@ Application Codebehind="Global.asax.cs" Inherits="DemoWebApi.WebApiApplication" Language="C#" %>
