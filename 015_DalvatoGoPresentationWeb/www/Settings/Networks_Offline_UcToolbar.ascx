<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar" %>

