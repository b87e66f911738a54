/*
 * Holds an element's position plus either numeric type and on/off values or on/off bitmap names as
 * a serializable, mutable record, depending on the constructor used.
 */
using System;

namespace Dalvato.Go.Presentation.Common.RVD
{
    [Serializable]
    public sealed class ElementInfo
    {
        /// <summary>
        /// All numbers end up zero and both bitmap names null.
        /// </summary>
        public ElementInfo()
            : this(0, 0, 0, 0, 0) {
        }

        /// <summary>
        /// The left and top parameters become X and Y.
        /// </summary>
        public ElementInfo(int left, int top, int type, int on, int off) {
            X = left;
            Y = top;
            Type = type;
            On = on;
            Off = off;
        }

        /// <summary>
        /// Type, On and Off stay zero here, while the numeric constructor leaves both bitmap names
        /// null.
        /// </summary>
        public ElementInfo(int left, int top, string bitmapOn, string bitmapOff) {
            X = left;
            Y = top;
            BitmapOff = bitmapOff;
            BitmapOn = bitmapOn;
        }

        #region Properties

        public int X { get; set; }
        public int Y { get; set; }
        public int Type { get; set; }
        public int On { get; set; }
        public int Off { get; set; }
        public string BitmapOn { get; set; }
        public string BitmapOff { get; set; }

        #endregion
    }
}
