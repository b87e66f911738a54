<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical_UcToolbar" %>

