/*
 * Fills one region of a master page. At init it searches the content page for an asp:Content
 * element whose ContentPlaceHolderID equals this ID. If one is found, the placeholder is
 * registered with the master and renders that element; otherwise it renders its own default
 * markup.
 */
using Dalvato.Go.Common.Helpers;

using System;
using System.Xml;

namespace System.Web.UI.WebControls
{
    public class ContentPlaceHolder : WebControl
    {
        private TemplateControl _page;
        private XmlNode _xmlNodeTemp;
        private static String PLACEHOLDER = "//asp:Content[@ContentPlaceHolderID=\"{0}\"]";

        public ContentPlaceHolder() : base("div") { }

        protected internal override void OnInit(EventArgs e)
        {
            _page = ((TemplateControl)ParentTemplate).ContentPage;
            // For ID "Main" the query is //asp:Content[@ContentPlaceHolderID="Main"], resolved
            // through the content page's "asp" mapping.
            _xmlNodeTemp = _page.XmlNode.SelectSingleNode("//asp:Content[@ContentPlaceHolderID=\"" + ID + "\"]", _page.NamespaceManager);
            if (_xmlNodeTemp != null) // A page with content for the placeholder id exists in this template -> otherwise dafult content
            {
                ((MasterPage)ParentTemplate).ContentTemplates.Add(ID, this);
            }
            else
            {
                // Default children are initialized only when the content page supplies nothing.
                ParentTemplate.InitChildren(XmlNode);
            }
        }

        protected override void Render(HtmlTextWriter stream)
        {
            if (!Visible) return;

            if (_xmlNodeTemp != null)
            {
                _page.RenderNode(_xmlNodeTemp, stream);
            }
            else
            {
                ParentTemplate.RenderContent(XmlNode, stream);
            }
        }
    }
}
