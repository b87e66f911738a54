using System.ComponentModel;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Recipients;

namespace Dalvato.Go.Business.Actions
{
    /// <summary>
    ///   Represents the settings of a <see cref="SendingAction"/>.
    /// </summary>
    public sealed class SendingSettings : INotifyPropertyChanged, IConcurring<SendingSettings>
    {
        /// <summary>
        ///   The connections to use.
        /// </summary>
        private IConnection[] _connections;

        /// <summary>
        ///   The recipients (for SMS it might be phone numbers separated with <code>;</code>,
        ///   for emails it might be email addresses separated with <code>;</code>...)
        /// </summary>
        private string _recipients;

        /// <summary>
        ///   Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///   The associated route type.
        /// </summary>
        private EnumeratedRouteType RouteType { get; }

        /// <summary>
        ///   Connections used to execute an action.
        /// </summary>
        internal IConnection[] Connections
        {
            get { return _connections; }
            set
            {
                _connections = value;
                // This fires on every assignment, including the one SendingAction makes before
                // each send.
                OnChanged("Connections");
            }
        }

        /// <summary>
        ///   Recipients to use for sending.
        /// </summary>
        internal string Recipients
        {
            get { return _recipients; }
            // Recipients are only ever set by the constructor.
            private set
            {
                _recipients = value;
                OnChanged("Recipients");
            }
        }

        /// <summary>
        ///   Initializes a new <see cref="SendingSettings"/> instance.
        /// </summary>
        /// <param name="recipients">The recipients. Must not be <c>null</c>.</param>
        internal SendingSettings(string recipients, EnumeratedRouteType routeType)
        {
            Recipients = recipients;
            RouteType = routeType;
        }

        /// <summary>
        ///   Determines whether the current object represents the same values as
        ///   another object. It may be used to see whether <see cref="object.Equals(object, object)"/>
        ///   returns <c>false</c> by accident (for instance when several instances of the same
        ///   connection point to the same services).
        /// </summary>
        /// <param name="other">The other instance to compare with.</param>
        /// <returns><c>true</c> if the current object represents the same
        ///   values than <paramref name="other"/>.</returns>
        public bool ConcordsWith(SendingSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.RouteType != other.RouteType)
            {
                // Settings for different route types never concord, even with identical recipient
                // strings.
                return false;
            }

            switch (RouteType)
            {
                default:
                    // Every route type compares recipient strings exactly and case-sensitively;
                    // connections are not compared, so "A@x" and "a@x" differ.
                    return Equals(Recipients, other.Recipients);
            }
        }

        public override string ToString()
        {
            // This returns the raw recipient string, which may be null.
            return Recipients;
        }

        private void OnChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
