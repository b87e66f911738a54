/*
 * Renders a checkbox input followed by an optional label, keeps Checked in view state, and raises
 * CheckedChanged on postback.
 */
using System;

using System.Web;
namespace System.Web.UI.WebControls
{ 
    public class CheckBox : WebControl
    {
        #region EVENTS
		/// <summary>
		///   Occurs when the Checked is changed
		/// </summary>
		public event EventHandler CheckedChanged;
		#endregion
		#region PROPERTIES

	
        public override string TagKey
        {
            get { return "input"; }
        }

		protected override string  AutoPostBackEvent
		{
			get
			{
	            // The click handler triggers postback when AutoPostBack is on.
	            return "onclick";
			}
		}

		/// <summary>
		///   The propery sets or gets the Checked property of the control.
		///</summary>
        public bool Checked
        {
            get { return GetViewStateBoolean("Checked") ?? false; }
            set { SetViewState("Checked", value); }
        }
        #endregion
        #region METHODS

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Browsers post a checkbox field only when it is checked, so an unchecked box posts no
            // field named ClientId and reads as false. This runs after base initialization.
            Checked = Request.Form[ClientId] != null;
        }

		

		internal override void OnInvokeEvent(OnInvokeEventArgs e)
		{
			OnCheckedChanged(e);
		}



		protected override void AddAttributesToRender(HtmlTextWriter stream)
		{
            stream.AddAttribute("type", "checkbox");
            if (Checked)
            {
                stream.AddAttribute("checked", "checked");
            }
			base.AddAttributesToRender(stream);

		}

        protected override void Render(HtmlTextWriter stream)
        {
            // The label is written after the input, and its for attribute ties it to the input's
            // ClientId; a null Text or a hidden control gives no label.
            base.Render(stream);
            if(Text !=null && Visible)
            {
                stream.AddAttribute("for",ClientId);
                stream.RenderBeginTag("label");
                stream.Write(Text);
                stream.RenderEndTag();
            }
        }
		/// <summary>
		///   Raises the checked changed event
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data</param>
		protected void OnCheckedChanged( EventArgs e )
		{
            // A handler named OnCheckedChanged is called through CallHandler first, then any
            // subscribers to the event.
            CallHandler("OnCheckedChanged", this, e);
            if (CheckedChanged != null) CheckedChanged(this, e);
		}
        #endregion
	}
}
