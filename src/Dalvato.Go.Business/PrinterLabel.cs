using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.IO;
using Dalvato.Go.Trace;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common;

namespace Dalvato.Go.Business
{
    /// <summary>
    /// Class responsible for building and printing labels 
    /// </summary>
    public abstract class PrinterLabel
    {
        // Conversion ratio from millimeter to devices independant units
        protected const float Ratio = 3.937008f;

        // Describe the label physical measurements
        protected abstract SizeF SizeInMillimeters { get; }

        // Telvis Go labels are differents depending on the product type, the point of view of the person printing them is the same: portrait, therefore this information is returned by the concrete printer
        protected abstract bool IsPrintedVertically { get; }

        /// <summary>
        /// Indicates if a grid shall be draw for alignement purpose
        /// </summary>
        public static bool DrawGrid { get; set; }

        /// <summary>
        /// Sends one label to the default printer and blocks until the spooler reports the end of
        /// the job or 30 seconds pass, whichever comes first. The wait result is ignored, so a
        /// timeout returns silently.
        /// </summary>
        public void Print()
        {
            using (var printDocument = new PrintDocument())
            {
                // Paper size is given in hundredths of an inch: Ratio converts millimetres to that
                // unit, so a 50 x 140 mm label becomes 197 x 551. Landscape follows
                // IsPrintedVertically, which swaps Width and Height below.
                printDocument.DefaultPageSettings = new PageSettings
                {
                    PaperSize = new PaperSize("TelevisGo Label", Convert.ToInt32(PaperWidth), + Convert.ToInt32(PaperHeight)),
                    Landscape = IsPrintedVertically,
                    Margins = new Margins(0, 0, 0, 0)
                };
                // Only one page is ever produced, because HasMorePages is never set.
                printDocument.PrintPage += (sender, eventArgs) => Print(eventArgs.Graphics);
                // EndPrint signals this event so that the document is not disposed while the job
                // is still being spooled.
                var printTerminated = new AutoResetEvent(false);
                printDocument.EndPrint += (sender, eventArgs) => printTerminated.Set();
                printDocument.Print();
                printTerminated.WaitOne(TimeSpan.FromSeconds(30));
            }
        }

        /// <summary>
        /// Base drawing is only the background and grid. Derived labels call this first and then
        /// add their text on top.
        /// </summary>
        protected virtual void Print(Graphics g)
        {
            DrawBackgroundAndGrid(g);
        }

        /// <summary>
        /// Draws the background image, shifted by the offsets and shrunk by the artificial margins.
        /// An unreadable image is traced and skipped, so the label still prints without it.
        /// </summary>
        protected void DrawBackgroundAndGrid(Graphics g)
        {
            // Draw the background
            if (!string.IsNullOrEmpty(BackgroundPath))
            {
                try
                {
                    // The image is scaled to fit the rectangle. When the offsets are zero, the
                    // rectangle is the full printable area minus the artificial margins.
                    using (var image = Image.FromFile(BackgroundPath))
                    {
                        // The image will be draw on the rectangle, without deformation
                        g.DrawImage(image, new RectangleF(
                            0 + HorizontalOffset,
                            0 + VerticalOffset,
                            Width - ArtificialRightMargin + HorizontalOffset,
                            Height - ArtificialBottomMargin + VerticalOffset));
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceLevel.Error, "Printing labels. Error while trying to access background image: " + BackgroundPath, ex);
                }
            }
            // Draw the grid
            if (DrawGrid)
            {
                // Create pens
                var standardPen = new Pen(Brushes.Blue) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot };
                var broadPen = new Pen(Brushes.Blue);

                // Grid lines are 10 units apart, and every fifth line (multiples of 50) is solid
                // so that positions can be read off when aligning text.
                for (var i = 0; i < Width; i += 10)
                    g.DrawLine(i % 50 == 0 ? broadPen : standardPen, i, 0, i, Height);
                for (var i = 0; i < Height; i += 10)
                    g.DrawLine(i % 50 == 0 ? broadPen : standardPen, 0, i, Width, i);
                g.DrawRectangle(standardPen, 0, 0, Width, Height);
            }

        }

        /// <summary>
        /// Height of the paper
        /// </summary>
        protected float PaperHeight { get { return Ratio * SizeInMillimeters.Height; } }

        /// <summary>
        /// Width of the paper
        /// </summary>
        protected float PaperWidth { get { return Ratio * SizeInMillimeters.Width; } }

        /// <summary>
        /// Horizontal offset, useful to take into account differences between the background (some labels provided are shifted)
        /// </summary>
        protected virtual float HorizontalOffset { get { return 0; } }

        /// <summary>
        /// Vertical offset, useful to take into account differences between the background (some labels provided are shifted)
        /// </summary>
        protected virtual float VerticalOffset { get { return 0; } }

        /// <summary>
        /// Artificial right margin, useful when you have a background image involved in the printing, that you want printed in devices independent unit, than the unit is used in the fax
        /// </summary>
        protected virtual float ArtificialRightMargin { get { return 0; } }

        /// <summary>
        /// Artificial right margin, useful when you have a background image involved in the printing, that you want printed in devices independent unit, than the unit is used in the fax
        /// </summary>
        protected virtual float ArtificialBottomMargin { get { return 0; } }

        /// <summary>
        /// Height that is actually printed, and taken into account in the graphic machinery
        /// </summary>
        protected float Height { get { return IsPrintedVertically ? PaperWidth : PaperHeight; } }

        /// <summary>
        /// Width that is actually printed, and taken into account in the graphic machinery
        /// </summary>
        protected float Width { get { return IsPrintedVertically ? PaperHeight : PaperWidth; } }

        /// <summary>
        /// Path of the background imag (BMP)
        /// </summary>
        protected virtual string BackgroundPath { get { return string.Empty; } }

        /// <summary>
        /// Compute a descriptive string from a TelevisGo Full Part Number
        /// </summary>
        protected static string GetDescritpionFromTelevisGoPartNumber(string partNumber)
        {
            // Sanity ckeck
            if (partNumber.Length < 13)
                return "";

            // Family
            var result = partNumber[3] == 'C' ? "TelevisGo SSD " : "TelevisGo R2 ";
            // LE
            if (partNumber[10] == 'R') result += "LE";

            // The two-character capacity code at positions 6 and 7 is mapped through this table.
            // Codes it does not know are shown as they are, so "1H" gives "/100" and "32" gives
            // "/32".
            var dictionary = new Dictionary<string, string>() { { "1H", "100" }, { "2H", "224" } };
            var X = partNumber.Substring(6, 2).ToUpperInvariant();
            var capacity = dictionary.ContainsKey(X) ? dictionary[X] : X;
            result += "/" + capacity;

            // Kit serial
            if (partNumber[12] == 'K') result += " KIT Serial Adapter";

            // Part numbers shorter than 13 characters give an empty description. Otherwise the
            // description is built from the characters at indices 3, 6-7, 10 and 12.
            return result;
        }
    }

    /// <summary>
    /// Deals with printed produced for TelevisGo SSD, engine and TelevisGo SSD, spare
    /// </summary>
    public abstract class PrinterTGoLabel : PrinterLabel
    {
        /// <summary>
        /// Part number may be null here, but printing calls PartNumber.Length, so a null value
        /// fails at print time.
        /// </summary>
        public PrinterTGoLabel(string partNumber) : base()
        {
            PartNumber = partNumber;
        }

        /// <summary>
        /// TelevisGo label, therefore, size hard coded
        /// </summary>
        protected override SizeF SizeInMillimeters { get { return PaperSize; } }

        protected override bool IsPrintedVertically { get { return true; } }

        /// <summary>
        /// Size is 50 x 140 mm, printed vertically, so the drawing area is 551 wide and 197 tall.
        /// </summary>
        public static SizeF PaperSize = new SizeF(50, 140);

        /// <summary>
        /// Full part number of the TelevisGo products
        /// </summary>
        public string PartNumber { get; set; }
    }

    public class PrinterTGoHardwareLabel : PrinterTGoLabel
    {
        public PrinterTGoHardwareLabel(string partNumber) : base(partNumber) { }

        protected override string BackgroundPath
        {
            get { return FileSystemHelper.Combine(Paths.BinFolder, "Labels", "Hardware.bmp"); }
        }

        /// <summary>
        /// Negative value moves the background up by 5 units.
        /// </summary>
        protected override float VerticalOffset
        {
            // Because the supplied background image is shifted
            get { return -5; }
        }

        /// <summary>
        /// The background and grid are drawn twice, once by base.Print and again just below. Text
        /// coordinates are in hundredths of an inch inside the rotated 551 x 197 area.
        /// </summary>
        protected override void Print(Graphics g)
        {
            base.Print(g);

            var description = GetDescritpionFromTelevisGoPartNumber(PartNumber);
            // The licence text comes from the application-wide licence and is printed as it is.
            var license = Business.Permissions.LicenseWrapper.Instance.Value;
            var fontQuarovia = new Font("Arial", 13);
            var font = new Font("Arial", 11);
            DrawBackgroundAndGrid(g);

            // Write every label
            g.DrawString(PartNumber, font, Brushes.Black, new PointF(110, 10));
            g.DrawString(description, font, Brushes.Black, new PointF(110, 30));

            // The length check keeps the index inside the string. A '1' at index 11 adds the
            // warranty line.
            if (PartNumber.Length > 11 && PartNumber[11] == '1')
            {
                g.DrawString("QUAROVIA 3 years warranty", fontQuarovia, Brushes.Black, new PointF(10, 80));
            }

            g.DrawString("Lic.: " + license, fontQuarovia, Brushes.Black, new PointF(10, 110));
            
            // Current date
            g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm"), font, Brushes.Black, new PointF(420, 150));
        }

    }

    public class PrinterTGoPackageLabel : PrinterTGoLabel
    {
        public PrinterTGoPackageLabel(string partNumber) : base(partNumber) { }

        protected override string BackgroundPath
        {
            get { return FileSystemHelper.Combine(Paths.BinFolder, "Labels", "Package.bmp"); }
        }

        protected override float VerticalOffset
        {
            // Because the supplied background image is shifted
            get { return -5; }
        }
        
        /// <summary>
        /// Same layout as the hardware label but with a single, larger font. Again the background
        /// is drawn by base.Print and then a second time.
        /// </summary>
        protected override void Print(Graphics g)
        {
            base.Print(g);

            var description = GetDescritpionFromTelevisGoPartNumber(PartNumber);
            var license = Business.Permissions.LicenseWrapper.Instance.Value;
            var font = new Font("Arial", 13);
            DrawBackgroundAndGrid(g);

            // Write every label
            g.DrawString(PartNumber, font, Brushes.Black, new PointF(50, 40));
            g.DrawString(description, font, Brushes.Black, new PointF(50, 70));

            if (PartNumber.Length > 11 && PartNumber[11] == '1')
                g.DrawString("QUAROVIA", font, Brushes.Black, new PointF(50, 100));
        }

    }

    public abstract class PrinterSpareSsdLabel : PrinterLabel
    {
        /// <summary>
        /// TelevisGo label, therefore, size hard coded
        /// </summary>
        protected override bool IsPrintedVertically { get { return false; } }

        /// <summary>
        /// TelevisGo label, therefore, size hard coded
        /// </summary>
        protected override SizeF SizeInMillimeters { get { return PaperSize; } }

        /// <summary>
        /// Size is 62 x 37 mm, printed without rotation, so the drawing area is 244 x 146.
        /// </summary>
        public static SizeF PaperSize = new SizeF(62, 37);
    }

    public class PrinterSpareSsdHardwareLabel : PrinterSpareSsdLabel
    {
        protected override string BackgroundPath
        {
            get { return FileSystemHelper.Combine(Paths.BinFolder, "Labels", "SsdHardware.bmp"); }
        }

        /// <summary>
        /// Only the print date is added over the background. All other content comes from the
        /// image.
        /// </summary>
        protected override void Print(Graphics g)
        {
            base.Print(g);

            // draw every label
            var font = new Font("Arial", 6);
            // current date
            g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm"), font, Brushes.Black, new PointF(160, 100));
        }
        
    }

    public class PrinterSpareSsdPackageLabel : PrinterSpareSsdLabel
    {
        protected override string BackgroundPath
        {
            get { return FileSystemHelper.Combine(Paths.BinFolder, "Labels", "SsdPackage.bmp"); }
        }

        /// <summary>
        /// This method is used to shift the content of the graphic to the left, when we superpose a background, because the graphic carriage stops when it reached the right margin specific to the printer.
        /// Ideally this margin should not be enforce by the carriage, and we should add a immediate stop to the print job
        /// </summary>
        protected override float ArtificialRightMargin
        {
            // Shrinks the background by 10 units on the right so that it stays within the
            // printer's right margin.
            get { return 10f; }
        }

        /// <summary>
        /// This method is used to shift the content of the graphic to the left, when we superpose a background, because the graphic carriage stops when it reached the right margin specific to the printer.
        /// Ideally this margin should not be enforce by the carriage, and we should add a immediate stop to the print job
        /// </summary>
        protected override float ArtificialBottomMargin
        {
            // Bottom shrink is in proportion to the right one, so the image keeps its aspect
            // ratio: 10 / 244 * 146 gives about 6.
            get { return 10f / (float)Width * (float)Height; }
        }

        protected override void Print(Graphics g)
        {
            base.Print(g);

            // Cheking that the right margin declared in WPF can be extended
            var font = new Font("Arial", 2);
            // A white mark at the origin, invisible on the label, is drawn over the background.
            g.DrawString("|", font, Brushes.White, new PointF(0, 0));
        }
    }
}
