/*
 * Carries a post back's event target and argument to the control that handles it. Page.CheckEvents
 * fills the argument from the __EVENTARGUMENT form field.
 */
namespace System.Web.UI
{
    public class OnInvokeEventArgs : EventArgs
    {
        private string _eventArgument;
        private string _eventTarget;

        public OnInvokeEventArgs(string eventTarget, string eventArgument)
        {
            this.EventTarget = eventTarget;
            this.EventArgument = eventArgument;
        }

        #region PROPERTIES 

        public string EventTarget { get { return _eventTarget; } set { _eventTarget = value; } }

        public string EventArgument { get { return _eventArgument; } set { _eventArgument = value; } }

        #endregion PROPERTIES 
    }
}
