/*
 * Base for messages that carry a description and an optional sheet, column and row location.
 * Subclasses supply the type label and the IsError flag, and ToString joins the label, the
 * description and, when any location part is set, a bracketed location. XmlInclude lets
 * XmlSerializer handle Error instances reached through this base type.
 */
using System;
using System.Xml.Serialization;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    [Serializable]
    [XmlInclude(typeof(Error))]
    public abstract class Notification
    {
        // F I E L D S
        // ===========
        string _sheetName;
        string _columnName;
        string _rowName;

        [XmlIgnore]
        public abstract bool IsError { get; }
        protected abstract string TypeDescription { get; }

        // P R O P E R T I E S
        // ===================
        public string SheetName
        {
            // A null value is read back as an empty string, so callers and ToString never get null
            // for a location part.
            get { if (_sheetName == null) return String.Empty; else return _sheetName; }
            set { _sheetName = value; }
        }

        public string ColumnName
        {
            get { if (_columnName == null) return String.Empty; else return _columnName; }
            set { _columnName = value; }
        }

        public string RowName
        {
            get { if (_rowName == null) return String.Empty; else return _rowName; }
            set { _rowName = value; }
        }

        public string Description { get; set; }

        // M E T H O D S
        // =============
        protected Notification() { }
        protected Notification(string notificationDescription)
        {
            Description = notificationDescription;
        }

        protected Notification(string notificationDescription, params string[] arg)
        {
            // String.Format fills the placeholders from arg, for example "Missing {0}" with "X"
            // gives "Missing X". A placeholder index beyond the arg count throws FormatException.
            Description = String.Format(notificationDescription, arg);
        }

        public override string ToString()
        {
            string s = TypeDescription + ": ";
            s += Description;
            // The brackets are added when any one part is non-empty, and the empty parts stay
            // blank. For example, with only RowName "5" set the result is "ERROR: msg [::5]".
            if (String.IsNullOrEmpty(SheetName) && String.IsNullOrEmpty(ColumnName) && String.IsNullOrEmpty(RowName))
            {
            }
            else
            {
                s += " [" + SheetName + ":" + ColumnName + ":" + RowName + "]";
            }
            return s;
        }
    }
}
