<%@ Application Codebehind="Global.asax.cs" Inherits="PirateSample.Global" Language="C#" %>
