<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Generic_Other" MasterPageFile="~/WorkingArea.master" %>

