<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_PopupEditDevice" MasterPageFile="~/WorkingArea.master" %>

