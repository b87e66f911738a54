/*
 * Base for printed labels. A subclass supplies the paper size in millimetres, the orientation, the
 * background file names and offsets, and overrides Print(Graphics) to add text after the base
 * draws the background and optional grid. Print() builds a PrintDocument whose page size comes
 * from the millimetre size, routes its single page to the virtual Print(Graphics), and blocks
 * until printing ends or 30 seconds pass. GetDescriptionFromTelevisGoPartNumber turns a part
 * number into a product description, first from a fixed table and otherwise from characters at
 * fixed positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Threading;

using Dalvato.Go.Common;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Hardware.FinalTestPrinterLabels
{
    public abstract class PrinterLabel
    {
        #region Fields (1) 

        /// <summary>
        /// Hundredths of an inch per millimetre (100 / 25.4), the unit used by PaperSize and
        /// printer graphics; 62 mm becomes about 244 units.
        /// </summary>
        private const float Ratio = 3.937008f;

        #endregion Fields 

        #region Constructors (1) 

        protected PrinterLabel(string partNumber)
        {
            PartNumber = partNumber;
        }

        #endregion Constructors 

        #region Properties (8) 

        protected virtual float ArtificialBottomMargin
        {
            get { return 0; }
        }

        protected virtual float ArtificialRightMargin
        {
            get { return 0; }
        }

        private string BackgroundFolder
        {
            get { return Path.Combine(Paths.BackendFolder, "Labels"); }
        }

        /// <summary>
        /// Static, so turning the grid on affects every label printed afterwards.
        /// </summary>
        public static bool DrawGrid { get; set; }

        protected abstract string GeneralBackgroundName { get; }

        /// <summary>
        /// Drawing height. A vertically printed label is turned to landscape, so paper width and
        /// height swap: 50 x 140 mm gives a 551-unit drawing width and a 197-unit height.
        /// </summary>
        protected float Height
        {
            get
            {
                if (IsPrintedVertically)
                {
                    return PaperWidth;
                }

                return PaperHeight;
            }
        }

        protected virtual float HorizontalOffset
        {
            get { return 0; }
        }

        protected abstract bool IsPrintedVertically { get; }

        private float PaperHeight
        {
            get { return Ratio*SizeInMillimeters.Height; }
        }

        private float PaperWidth
        {
            get { return Ratio*SizeInMillimeters.Width; }
        }

        protected virtual string PartNumber { get; }

        protected abstract SizeF SizeInMillimeters { get; }

        protected abstract string SpecificBackgroundName { get; }

        protected virtual float VerticalOffset
        {
            get { return 0; }
        }

        protected float Width
        {
            get
            {
                if (IsPrintedVertically)
                {
                    return PaperHeight;
                }
                
                return PaperWidth;
            }
        }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (1) 

        public void Print()
        {
            using (PrintDocument printDocument = new PrintDocument())
            {
                printDocument.DefaultPageSettings = new PageSettings
                {
                    PaperSize = new PaperSize("TelevisGo Label", Convert.ToInt32(PaperWidth), Convert.ToInt32(PaperHeight)),
                    Landscape = IsPrintedVertically,
                    Margins = new Margins(0, 0, 0, 0)
                };

                // PrintPage is raised per page and HasMorePages stays false, so one page is
                // printed.
                printDocument.PrintPage += (sender, eventArgs) => Print(eventArgs.Graphics);
                
                AutoResetEvent printTerminated = new AutoResetEvent(false);

                printDocument.EndPrint += (sender, eventArgs) => printTerminated.Set();

                printDocument.Print();

                // Blocks the caller until EndPrint fires, but returns after at most 30 seconds
                // either way. The document is disposed when the using block ends.
                printTerminated.WaitOne(TimeSpan.FromSeconds(30));
            }
        }

        // Private Methods (2) 

        private void DrawBackgroundAndGrid(Graphics g)
        {
            var filePathName = Path.Combine(BackgroundFolder, SpecificBackgroundName);
            // The background for this part number is tried first, and the shared background if
            // that file is missing. With neither file, the label prints without a background.
            if (!File.Exists(filePathName))
            {
                filePathName = Path.Combine(BackgroundFolder, GeneralBackgroundName);
            }

            if (File.Exists(filePathName))
            {
                try
                {
                    using (Image background = Image.FromFile(filePathName))
                    {
                        g.DrawImage(background, new RectangleF(0 + HorizontalOffset, 0 + VerticalOffset, Width - ArtificialRightMargin + HorizontalOffset, Height - ArtificialBottomMargin + VerticalOffset));
                    }
                }
                catch (Exception ex)
                {
                    // A background that fails to load is only traced, so the text is still
                    // printed.
                    Tracer.Trace(TraceLevel.Error, "Printing labels. Error while trying to access background image: " + filePathName, ex);
                }
            }

            if (!DrawGrid)
            {
                return;
            }

            Pen nethergreyPen = new Pen(Brushes.Blue) { DashStyle = DashStyle.Dot };
            Pen orangePen = new Pen(Brushes.Blue);

            // Lines are drawn every 10 units, solid at multiples of 50 and dotted elsewhere; for
            // example x = 0, 50 and 100 are solid, while 10 and 20 are dotted.
            for (int x = 0; x < Width; x += 10)
            {
                g.DrawLine(x%50 == 0 ? orangePen : nethergreyPen, x, 0, x, Height);
            }

            for (int y = 0; y < Height; y += 10)
            {
                g.DrawLine(y%50 == 0 ? orangePen : nethergreyPen, 0, y, Width, y);
            }

            g.DrawRectangle(nethergreyPen, 0, 0, Width, Height);
        }

        protected internal string GetDescriptionFromTelevisGoPartNumber()
        {
            string description;
            // Exact matches in the table take priority over decoding by position, and the lookup
            // is case sensitive.
            if (PartNumberDescriptionsMap.TryGetValue(PartNumber, out description))
            {
                return description;
            }
            // Shorter numbers give an empty description because the code below reads positions up
            // to 12.
            if (PartNumber.Length < 13)
            {
                return "";
            }

            char ownertype = PartNumber[3];
            char securityType = PartNumber[4];
            
            // Character 4 picks the base product, and character 3 refines it for 'X' and in the
            // default branch.
            string retorn = securityType == 'Q' ? "TelevisGo W10-64 "
                : (securityType == 'T' ? "TelevisGo W10-32Q "
                   : (securityType == 'X' ? (ownertype == 'D' ? "TelevisGo v10 " : ownertype == 'E' ? "TelevisGo v10 DP " : "ERRONEOUS PART NUMBER")
                     : (ownertype == 'C' ? "TelevisGo SSD " : "TelevisGo R2 ")));

            if (PartNumber[10] == 'R')
            {
                retorn += "LE ";
            }

            Dictionary<string, string> tablaflash = new Dictionary<string, string>();
            tablaflash.Add("1H", "100");
            tablaflash.Add("2H", "224");

            // Characters 6 and 7 are the storage code. Known codes are mapped; others are printed
            // upper-cased as they are.
            var flash = PartNumber.Substring(6, 2).ToUpperInvariant();
            string flashFormatted;
            var flashResolved = tablaflash.TryGetValue(flash, out flashFormatted) ? flashFormatted : flash;
            retorn += "/" + flashResolved;

            if (PartNumber[12] == 'K')
            {
                retorn += " KIT SerialAdapter";
            }

            // position 11 is used to assign the brand
            if (PartNumber[11] == '1')
            {
                retorn += " QUAROVIA";
            }
            
            // Example: ABCDX01H00R1K gives 'TelevisGo v10 ' from X and D, 'LE ' from R at 10,
            // '/100' from 1H, ' KIT SerialAdapter' from K at 12 and ' QUAROVIA' from 1 at 11.
            return retorn;
        }

        protected void PdfCreatorBugWorkaround(Graphics g)
        {
            // This is required to avoid a bug in the PDF creator driver 
            // (it cuts the begining of the string)
            Font workaroundFont = new Font("Arial", 2);
            // Draws a tiny white bar at the top-left corner.
            g.DrawString("|", workaroundFont, Brushes.White, new PointF(0, 0));
        }

        protected virtual void Print(Graphics g)
        {
            // Subclasses call this first so their text is drawn over the background.
            DrawBackgroundAndGrid(g);
        }

        #endregion Methods 

        /// <summary>
        /// Full part numbers whose description is fixed rather than decoded.
        /// </summary>
        private static readonly Dictionary<string, string> PartNumberDescriptionsMap = new Dictionary
            <string, string>
        {
            {"SATSSDSP10000", "TelevisGo Spare SSD 128GB" },
            {"SATSSDFL23200", "TelevisGo Spare SSD W10-32 Upgrade" },
            {"SATSSDSP23200", "TelevisGo Spare SSD 128GB W10-32" },
            {"SATSSDSP33200", "TelevisGo Spare SSD 128GB W10-32Q" },
            {"SATSSDSP40000", "TelevisGo Spare SSD 128GB W10-64" },
            {"SATSSDSP51000", "TelevisGo Spare SSD 128GB v10" },
            {"SATSSDSP61000", "TelevisGo Spare SSD 128GB v10 DP" }
        };

        /// <summary>
        /// Notice text that the TGo labels print when character 11 of the part number is '1' or
        /// 'N'.
        /// </summary>
        protected static readonly string Wellmec = "Dispositivo no sometido a control metrológico del Estado";
    }
}
