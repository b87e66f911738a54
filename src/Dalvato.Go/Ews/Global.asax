<%@ Application Inherits="Dalvato.Go.Ews.Global" Language="C#" %>
