/*
 * Holds a button's position, size, function code and file name as a serializable, mutable record,
 * used as the value type in MaskInfo's button dictionary.
 */
using System;

namespace Dalvato.Go.Presentation.Common.RVD {
    [Serializable]
    public sealed class ButtonInfo {
        /// <summary>
        /// Zeroes all numbers and sets FileName to an empty string rather than null.
        /// </summary>
        public ButtonInfo()
            : this(0, 0, 0, 0, 0, string.Empty) {
        }

        public ButtonInfo(int x, int y, int width, int heigth, int function, string fileName) {
            Y = y;
            X = x;
            Width = width;
            Height = heigth;
            Function = function;
            FileName = fileName;
        }

        #region Properties

        public int Y { get; set; }
        public int X { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Function { get; set; }
        public string FileName { get; set; }

        #endregion
    }
}
