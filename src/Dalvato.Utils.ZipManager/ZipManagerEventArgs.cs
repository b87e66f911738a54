/*
 * Carries one progress report for ZipManager's event: a type, an index and, for file entries, a
 * name and a directory. Every constructor ends in the four-argument one, so all four fields are
 * set at construction. The shorter forms fill in an index of 0 and an empty name and directory.
 */
using System;

namespace Dalvato.Utils.ZipManager
{
    public class ZipManagerEventArgs : EventArgs
    {
        #region -- Properties --

        /// <summary>
        /// Only the constructors write these fields, so a handler sees the values fixed when the
        /// event was raised.
        /// </summary>
        private ZipManagerEventType _type;
        /// <summary>
        /// The event's type (begin, progress, finish or error)        
        /// </summary>
        public ZipManagerEventType EventType
        {
            get { return _type; }
            private set { _type = value; }
        }

        private int _index;
        /// <summary>
        /// The index of the element
        /// </summary>
        public int Index
        {
            get { return _index; }
            private set { _index = value; }
        }

        private string _name;
        /// <summary>
        /// The name of the element
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        private string _directory;
        /// <summary>
        /// The directory of the file if exists, string.Empty otherwise
        /// </summary>
        public string Directory
        {
            get { return _directory; }
            private set { _directory = value; }
        }

        #endregion

        #region -- Constructors --

        public ZipManagerEventArgs(ZipManagerEventType type) : this(type, 0, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// When unzipping starts, ZipManager passes the archive's Size, cast to int, as the index.
        /// </summary>
        public ZipManagerEventArgs(ZipManagerEventType type, int index) : this(type, index, string.Empty, string.Empty)
        {
        }
        
        public ZipManagerEventArgs(ZipManagerEventType type, int index, string name) : this(type, index, name, string.Empty)
        {
            _type = type;
            _index = index;
            _name = name;
        }

        /// <summary>
        /// The buffer parameter becomes Name; for file entries ZipManager passes the entry's file
        /// name and folder here.
        /// </summary>
        public ZipManagerEventArgs(ZipManagerEventType type, int index, string buffer, string directory)
        {
            _type = type;
            _index = index;
            _name = buffer;
            _directory = directory;
        }

        #endregion
    }
}
