<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.LiteralPageJsonStartupData" %>
