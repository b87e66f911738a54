/*
 * Fills a master page slot. It uses the matching asp:Content block of the content page when one
 * exists, and otherwise its own default markup.
 */
using System;
using System.Xml;
using System.Web;
namespace System.Web.UI.WebControls
{
    public class ContentPlaceHolder : WebControl
    {
        /// <summary>
        /// Formatted with the control ID, so an ID of main selects the asp:Content element whose
        /// ContentPlaceHolderID is "main".
        /// </summary>
        private static string PLACEHOLDER = "//asp:Content[@ContentPlaceHolderID=\"{0}\"]";
        private TemplateControl _page;
        private XmlNode _xmlNodeTemp;

        public ContentPlaceHolder()
            : base("div")
        { }

        protected internal override void OnInit(EventArgs e)
        {
            _page = ((TemplateControl)ParentTemplate).ContentPage;
            _xmlNodeTemp = _page.XmlNode.SelectSingleNode(string.Format(PLACEHOLDER, ID), _page.NamespaceManager);
            
            // When the content page supplies this slot, the placeholder registers itself with the
            // master page. Otherwise it initializes its own children as default content.
            if (_xmlNodeTemp != null)
            { 
                ((MasterPage)ParentTemplate).ContentTemplates.Add(ID, this);
            }
            else
            {
                ParentTemplate.InitChildren(XmlNode);
            }
        }

        protected override void Render(HtmlTextWriter stream)
        {
            if (!Visible) return;
            // Renders whichever source OnInit chose: the content page's node, or this control's
            // own markup.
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
