<%@ Application Codebehind="Global.asax.cs" Inherits="NestedChkBox.Global" Language="C#" %>
