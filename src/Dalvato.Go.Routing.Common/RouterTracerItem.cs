/*
 * Immutable trace entry whose id, time and description are set once by the constructor.
 * ToString(includeId, includeHour) prefixes the time first and the id last, so with both flags id
 * 7 gives "[7] <time> description".
 */
using System;

namespace Dalvato.Go.Routing.Common
    {
    public class RouterTracerItem
        {
        #region Properties
        public String Description
            {
            get { return this._description; }
            }
        public DateTime Time
            {
            get { return this._time; }
            }
        public int Id
            {
            get { return this._id; }
            }
        #endregion

        #region Private and protected statements
        private String _description;
        private DateTime _time;
        private int _id;
        #endregion

        #region CTors
        public RouterTracerItem(int id, DateTime time, String description)
            {
            this._id = id;
            this._time = time;
            this._description = description;
            }
        #endregion

        #region Public methods
        /// <summary>
        /// The time is written in DateTime's default string form.
        /// </summary>
        public String ToString(bool includeId, bool includeHour)
            {
            String retVal = this.Description;

            if (includeHour)
                retVal = this.Time.ToString() + " " + retVal;

            if (includeId)
                retVal = "[" + this.Id + "] " + retVal;

            return retVal;
            }
        #endregion
        }
    }
