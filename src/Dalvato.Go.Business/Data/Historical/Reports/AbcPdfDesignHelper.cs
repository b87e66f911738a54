using System.Collections.Generic;
using System.Linq;
using WebSupergoo.ABCpdf8;

namespace Dalvato.Go.Business.Data.Historical.Reports
{
    public static class AbcPdfDesignHelper
    {
        /// <summary>Divides a rectangle in 2 areas vertically separated by a gap.</summary>
        /// <param name="rect">The rectangle to bisect.</param>
        /// <param name="fromLeft">
        /// Position (horizontal) of the separation.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 2 resulting rectangles.</param>
        public static XRect[] BisectHorizontally(this XRect rect, double fromLeft, int gap)
        {
            XRect[] result = { rect.LeftPart(fromLeft, gap), null };
            // A fraction is mirrored so both parts cover the whole width, and an absolute width is
            // taken from the far edge. For example, Width 200 with fromLeft 0.25 and gap 10 gives
            // a left part ending at 45 and a right part starting at 55, leaving a 10-unit gap. A
            // fromLeft of exactly 1 counts as an absolute width of 1 unit, not as a whole
            // rectangle.
            double fromRight = fromLeft < 1 ? 1 - fromLeft : rect.Width - fromLeft;
            result[1] = rect.RightPart(fromRight, gap);
            return result;
        }

        /// <summary>Divides a rectangle in 2 areas horizontally separated by a gap.</summary>
        /// <param name="rect">The rectangle to bisect.</param>
        /// <param name="fromTop">
        /// Position (vertical) of the separation.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 2 resulting rectangles.</param>
        public static XRect[] BisectVertically(this XRect rect, double fromTop, int gap)
        {
            XRect[] result = { rect.TopPart(fromTop, gap), null };
            // Same rule as the horizontal split: a fraction is mirrored, and an absolute height is
            // measured from the opposite edge so the gap falls at the same line.
            double fromBottom = fromTop < 1 ? 1 - fromTop : rect.Height - fromTop;
            result[1] = rect.BottomPart(fromBottom, gap);
            return result;
        }

        /// <summary>Bottom part of a rectangle.</summary>
        /// <param name="rect">The rectangle to extract from.</param>
        /// <param name="value">
        /// Height of the result.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 2 resulting rectangles.</param>
        public static XRect BottomPart(this XRect rect, double value, int gap)
        {
            // Negative sizes become zero. Values below 1 are fractions of the height, and 1 or
            // more is an absolute height. Half the gap is taken from the inner edge, so two
            // neighbouring parts together leave one full gap.
            if (value < 0) value = 0;
            if (value < 1) value = rect.Height * value;
            return new XRect
            {
                Bottom = rect.Bottom,
                Top = rect.Bottom + value - gap / 2.0,
                Left = rect.Left,
                Right = rect.Right
            };
        }

        /// <summary>Middle of the rectangle horizontally.</summary>
        public static double Center(this XRect rectangle)
        {
            return rectangle.Left + rectangle.Width / 2.0;
        }

        /// <summary>Creates a square rectangle inside the given one.</summary>
        public static XRect InsetSquare(this XRect rectangle)
        {
            // The shorter side sets the size, and the square is centred on both axes. For example,
            // a 200 by 100 rectangle gives a 100 by 100 square.
            double size = System.Math.Min(rectangle.Width, rectangle.Height);
            return new XRect
            {
                Left = rectangle.Center() - size / 2.0,
                Bottom = rectangle.Middle() - size / 2.0,
                Width = size,
                Height = size
            };
        }

        /// <summary>Left part of a rectangle.</summary>
        /// <param name="rect">The rectangle to extract from.</param>
        /// <param name="value">
        /// Width of the result.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 2 resulting rectangles.</param>
        public static XRect LeftPart(this XRect rect, double value, int gap)
        {
            // Same rule for widths: below 0 becomes 0, below 1 is a fraction, otherwise an
            // absolute width. Only the right edge moves inwards by half the gap.
            if (value < 0) value = 0;
            if (value < 1) value = rect.Width * value;
            return new XRect
            {
                Bottom = rect.Bottom,
                Top = rect.Top,
                Left = rect.Left,
                Right = rect.Left + value - gap / 2.0
            };
        }

        /// <summary>Middle of the rectangle vertically.</summary>
        public static double Middle(this XRect rectangle)
        {
            return rectangle.Bottom + rectangle.Height / 2.0;
        }

        /// <summary>Right part of a rectangle.</summary>
        /// <param name="rect">The rectangle to extract from.</param>
        /// <param name="value">
        /// Width of the result.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 2 resulting rectangles.</param>
        public static XRect RightPart(this XRect rect, double value, int gap)
        {
            // The result is anchored to the right edge, so Left moves inwards by half the gap.
            if (value < 0) value = 0;
            if (value < 1) value = rect.Width * value;
            return new XRect
            {
                Bottom = rect.Bottom,
                Top = rect.Top,
                Left = rect.Right - value + gap / 2.0,
                Right = rect.Right,
            };
        }

        /// <summary>Top part of a rectangle.</summary>
        /// <param name="rect">The rectangle to extract from.</param>
        /// <param name="value">
        /// Height of the result.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 2 resulting rectangles.</param>
        public static XRect TopPart(this XRect rect, double value, int gap)
        {
            // The result is anchored to the top edge, so Bottom moves upwards by half the gap.
            if (value < 0) value = 0;
            if (value < 1) value = rect.Height * value;
            return new XRect
            {
                Bottom = rect.Top - value + gap / 2.0,
                Top = rect.Top,
                Left = rect.Left,
                Right = rect.Right
            };
        }

        /// <summary>Divides a rectangle in 3 areas horizontally separated by 2 gaps.</summary>
        /// <param name="rect">The rectangle to trisect.</param>
        /// <param name="fromLeft">
        /// Position (horizontal) of the left separation.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="fromRight">
        /// Position (horizontal) of the right separation.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 3 resulting rectangles.</param>
        public static XRect[] TrisectHorizontally(this XRect rect, double fromLeft, double fromRight, int gap)
        {
            XRect[] result =
            {
                rect.LeftPart(fromLeft, gap),
                null,
                rect.RightPart(fromRight, gap),
            };
            // The middle part is built only after both outer parts exist, because its edges come
            // from theirs. Adding a full gap to the half gap each outer part already lost leaves
            // one gap on each side of the middle part. If the outer parts overlap, Left can end up
            // greater than Right.
            result[1] = new XRect
            {
                Top = rect.Top,
                Bottom = rect.Bottom,
                Left = result[0].Right + gap,
                Right = result[2].Left - gap
            };
            return result;
        }

        /// <summary>Divides a rectangle in 3 areas vertically separated by 2 gaps.</summary>
        /// <param name="rect">The rectangle to trisect.</param>
        /// <param name="fromTop">
        /// Position (vertical) of the top separation.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="fromBottom">
        /// Position (vertical) of the bottom separation.
        /// Value between 0 and 1 doesn't really set a position, but a relative portion.
        /// </param>
        /// <param name="gap">Gap between the 3 resulting rectangles.</param>
        public static XRect[] TrisectVertically(this XRect rect, double fromTop, double fromBottom, int gap)
        {
            XRect[] result =
            {
                rect.TopPart(fromTop, gap),
                null,
                rect.BottomPart(fromBottom, gap),
            };
            // The y values grow upwards here (Top above Bottom), so the middle part's Top sits
            // below the top part's Bottom and its Bottom sits above the bottom part's Top.
            result[1] = new XRect
            {
                Top = result[0].Bottom - gap,
                Bottom = result[2].Top + gap,
                Left = rect.Left,
                Right = rect.Right
            };
            return result;
        }

        /// <summary>
        /// Builds flat coordinate lists in x, y order, such as "a + b + c" giving x1, y1, x2, y2,
        /// x3, y3.
        /// </summary>
        public class Spot
        {
            private readonly int _x;
            private readonly int _y;

            /// <summary>
            /// Two points start a new list. Because the operators apply left to right, further
            /// points are added by the other overload.
            /// </summary>
            public static IEnumerable<int> operator +(Spot a, Spot b)
            {
                return new List<int> { a._x, a._y, b._x, b._y };
            }

            /// <summary>
            /// Returns a new list with the point appended, so the sequence passed in is left
            /// unchanged.
            /// </summary>
            public static IEnumerable<int> operator +(IEnumerable<int> current, Spot a)
            {
                return new List<int>(current.Concat(new[] { a._x, a._y }));
            }

            public Spot(int x, int y)
            {
                _x = x;
                _y = y;
            }
        }
    }
}
