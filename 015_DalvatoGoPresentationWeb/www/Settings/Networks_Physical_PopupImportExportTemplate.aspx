<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical_PopupImportExportTemplate" MasterPageFile="~/WorkingArea.master" %>

