/*
 * Aggregate-widget data that extends TextBoxDataBase and implements ITextData. It adds plain
 * auto-properties for a name, a link alias, and the text's size, position, content, alignment,
 * font, colours, tooltip, resource, parameter and command. None of these setters raises a change
 * notification, so setting them does not reach AggregateControl.RefreshData. Only notifications
 * raised by the base class reach the control. Every property declared here is Browsable(false),
 * which hides it from the property grid. AggregateControl.CloneAggregateProperties also skips
 * these properties whenever evaluateOnlyVisible is true.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutObjectsLibrary.Business;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;

namespace Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget
{
    public class AggregateData : TextBoxDataBase, ITextData
    {
        #region Properties
        /// <summary>
        /// The aggregated widget name 
        /// </summary>
        [Browsable(false)]
        public string AggregateName
        {
            get;
            set;
        }

        /// <summary>
        /// This is only an alias file name since an Aggreagate can't have a link
        /// </summary>
        [Browsable(false)]
        public string LinkRef
        {
            get;
            set;
        }

        [Browsable(false)]
        public System.Drawing.Size TextAreaSize
        {
            get;
            set;
        }

        [Browsable(false)]
        public CaptionPosition TextPosition
        {
            get;
            set;
        }

        [Browsable(false)]
        public string Text
        {
            get;
            set;
        }

        [Browsable(false)]
        public CaptionContent TextContent
        {
            get;
            set;
        }

        [Browsable(false)]
        public HorizontalAlignment TextContentAlign
        {
            get;
            set;
        }

        [Browsable(false)]
        public System.Drawing.Font TextFont
        {
            get;
            set;
        }

        [Browsable(false)]
        public System.Drawing.Color TextColor
        {
            get;
            set;
        }

        [Browsable(false)]
        public System.Drawing.Color TextBackgroundColor
        {
            get;
            set;
        }

        [Browsable(false)]
        public string TextTooltip
        {
            get;
            set;
        }

        [Browsable(false)]
        public string TextResource
        {
            get;
            set;
        }

        [Browsable(false)]
        public string TextParameter
        {
            get;
            set;
        }

        [Browsable(false)]
        public string TextCommand
        {
            get;
            set;
        }
        #endregion
    }
}
