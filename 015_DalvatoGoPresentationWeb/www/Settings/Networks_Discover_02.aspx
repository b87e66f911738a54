<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Discover_02" MasterPageFile="~/WorkingArea.master" %>

