using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Dalvato.Tools.LayoutDesigner.LayoutServices
{
    /// <summary>
    /// Class that provides the service pertaining to the visualization of user interface
    /// </summary>
	internal class LayoutUIService : IUIService
	{
        /// <summary>
        /// Form which visualizes the designer associated with instance of containers
        /// </summary>
		private Form _hostForm;

        /// <summary>
        /// Hashtable contains styles used by controls
        /// </summary>
		private Hashtable  _styles;

        /// <summary>
        /// Constructor that initializes the host form and hashtable
        /// </summary>
        /// <param name="hostForm">Form that host all loaded designer containers</param>
        internal LayoutUIService(Form hostForm)
		{
			// Dialogs and message boxes are owned by this form, so they stay modal to it.
			_hostForm = hostForm;
      _styles = new Hashtable();
      // These keys are read by the designer infrastructure through IUIService.Styles.
      _styles.Add("DialogFont", new Font("Tahoma", 8.25f, FontStyle.Regular));
      _styles.Add("HighlightColor", Color.FromArgb(255, 251, 233));
		}

        /// <summary>
        /// Determines if can show component editor of passes component
        /// </summary>
        /// <param name="component">Component to check</param>
        /// <returns>True if editor can be showed</returns>
		public bool CanShowComponentEditor(Object component)
		{
			// Always false, so no component editor is ever offered.
			return false;
		}

        /// <summary>
        /// Gets dialog's owner window
        /// </summary>
        /// <returns>A IWin32Window that represents the dialog owner's window</returns>
		public IWin32Window GetDialogOwnerWindow()
		{
			return _hostForm;
		}

        /// <summary>
        /// Sets UI to dirty to display changes in the loaded containers
        /// </summary>
		public void SetUIDirty()
		{
		}

        /// <summary>
        /// Dispays editor of passes component setting the parent window
        /// </summary>
        /// <param name="component">Component to show</param>
        /// <param name="parent">Component parent window</param>
        /// <returns>True if editor can be showed</returns>
		public bool ShowComponentEditor(Object component, IWin32Window parent)
		{
			return false;
		}

        /// <summary>
        /// Displays a dialog window by passed form
        /// </summary>
        /// <param name="form">Form to display</param>
        /// <returns>Indicates how form handles message relative to user interface</returns>
		public DialogResult ShowDialog(Form form)
		{
			return form.ShowDialog(_hostForm);
		}

        /// <summary>
        /// Displays a message error with simple text informing user
        /// </summary>
        /// <param name="message">Message contains indications about the error occurred in the designer</param>
		public void ShowError(string message)
		{
      // Every ShowError overload adds an "Error: " prefix and uses no caption.
      MessageBox.Show(_hostForm, "Error: " + message);
		}

        /// <summary>
        /// Displays a message error with details about the code interested
        /// </summary>
        /// <param name="ex">Exception contains details about the code interested until the error occurred</param>
		public void ShowError(Exception ex)
		{
      // The stack trace is shown to the user on a new line after the message.
      MessageBox.Show(_hostForm, String.Format("Error: {0}{1}{2}", ex.Message, Environment.NewLine,ex.StackTrace ));
		}

        /// <summary>
        /// Displays a message error with details about the code interested and a message
        /// </summary>
        /// <param name="ex">Exception contains details about the code interested until the error occurred</param>
        /// <param name="message">Message contains indications about the error occurred in the designer</param>
		public void ShowError(Exception ex, string message)
		{
			MessageBox.Show(_hostForm, String.Format("Error: {0}{1}{2}{3}{4}", message,Environment.NewLine, ex.Message,Environment.NewLine,ex.StackTrace ));
		}

        /// <summary>
        /// Displays a message only with text message
        /// </summary>
        /// <param name="message">Message to display</param>
		public void ShowMessage(string message)
		{
			MessageBox.Show(_hostForm, message);
		}

        /// <summary>
        /// Displays a message with text message and a caption
        /// </summary>
        /// <param name="message">Message to display</param>
        /// <param name="caption">Caption to display</param>
		public void ShowMessage(string message, string caption)
		{
			MessageBox.Show(_hostForm, message, caption);
		}

        /// <summary>
        /// Displays a message setting the buttons to be displayed in the message box
        /// </summary>
        /// <param name="message">Message to display</param>
        /// <param name="caption">Caption to display</param>
        /// <param name="buttons">Value from System.Windows.Forms.MessageBoxButtons that indicates what combination of System.Windows.Forms.Button controls to display on the message box.</param>
        /// <returns>Indicates how form handles message relative to user interface</returns>
		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
		{
			// This is the only ShowMessage overload that returns the user's choice; the others
			// ignore it.
			return MessageBox.Show(_hostForm, message, caption, buttons);
		}

        /// <summary>
        /// Shows tool window with indicated GUID
        /// </summary>
        /// <param name="toolWindow">GUID of the tool window</param>
        /// <returns>True if the method has success</returns>
		public bool ShowToolWindow(Guid toolWindow)
		{
			// Tool windows are not supported, so this always reports failure.
			return false;
		}

        /// <summary>
        /// Hashtable contains styles
        /// </summary>
		public IDictionary Styles
		{
			get
			{
				return _styles;
			}
		}
	}
}
