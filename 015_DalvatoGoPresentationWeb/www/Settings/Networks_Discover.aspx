<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Discover" MasterPageFile="~/WorkingArea.master" %>

