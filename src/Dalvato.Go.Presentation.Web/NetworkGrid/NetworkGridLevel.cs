/*
 * Holds one grid level's column map, keyed by string, and its visibility; a new level starts
 * visible with an empty map that callers fill but cannot replace.
 */
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public class NetworkGridLevel {


        public NetworkGridLevel(GridLevel level) {
            Level = level;
            ColumnsDictionary = new Dictionary<string,NetworkGridColumn>();
            Visible = true;
        }

        public GridLevel Level {
            get;
            set;
        }

        public Dictionary<string, NetworkGridColumn> ColumnsDictionary {
            get;
            private set;
        }

        public bool Visible {
            get;
            set;
        }
    }
}
