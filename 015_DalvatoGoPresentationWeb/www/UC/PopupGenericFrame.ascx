<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.PopupGenericFrame" %>
<div id="popupGenericFrame" style="display: none;">
    </div>
