<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Archive_View" MasterPageFile="~/WorkingArea.master" %>

