/*
 * Pairs a GridLevel with a string-keyed map of its columns and a visibility flag that starts true.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public class NetworkGridLevel
    {
        public NetworkGridLevel(GridLevel level)
        {
            Level = level;
            ColumnsDictionary = new Dictionary<string, NetworkGridColumn>();
            Visible = true;
        }

        public GridLevel Level { get; set; }
        /// <summary>
        /// Only the constructor sets this, so callers add columns to the same instance.
        /// </summary>
        public Dictionary<string, NetworkGridColumn> ColumnsDictionary { get; private set; }
        public bool Visible { get; set; }
    }
}
