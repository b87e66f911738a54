<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Archive_Ajax" MasterPageFile="~/WorkingArea.master" %>

