<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.PopupGenericFrame" %>
<div id="popupGenericFrame" style="display: none;">
    <iframe id="popupGenericFrameContent" name="popupGenericFrameContent" src="about:blank" frameborder="0"></iframe>
</div>
