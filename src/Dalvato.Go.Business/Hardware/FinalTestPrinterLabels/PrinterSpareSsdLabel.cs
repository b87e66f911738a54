/*
 * Defines the 62 x 37 mm spare SSD label, printed without rotation, and its hardware variant. The
 * variant picks SsdHardware backgrounds and writes the part number, the description and the print
 * time.
 */
using System.Drawing;

namespace Dalvato.Go.Business.Hardware.FinalTestPrinterLabels
{
    public class PrinterSpareSsdLabelHardware : PrinterSpareSsdLabel
    {
        #region Constructors (1) 

        public PrinterSpareSsdLabelHardware(string partNumber)
            : base(partNumber)
        {
        }

        #endregion Constructors 

        #region Properties (2) 

        protected override string GeneralBackgroundName
        {
            get { return "SsdHardware.bmp"; }
        }

        protected override string SpecificBackgroundName
        {
            // Checked first; SsdHardware.bmp is used when no file exists for this part number.
            get { return "SsdHardware_" + PartNumber + ".bmp"; }
        }

        #endregion Properties 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override void Print(Graphics g)
        {
            base.Print(g);
            const int xStart = 4;
            Font partNumberFont = new Font("Arial", 12, FontStyle.Bold);
            Font descriptionFont = new Font("Arial", 9);
            Font dateFont = new Font("Arial", 6); // smaller font
            // Coordinates are in hundredths of an inch on a page of about 244 x 146 units, so the
            // date at (160, 100) sits in the lower right area.
            g.DrawString(PartNumber, partNumberFont, Brushes.Black, new PointF(xStart, 5));
            g.DrawString(GetDescriptionFromTelevisGoPartNumber(), descriptionFont, Brushes.Black,
                new PointF(xStart+2, 24));
            PdfCreatorBugWorkaround(g);
            g.DrawString(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"), dateFont, Brushes.Black, new PointF(160, 100));                
        }

        #endregion Methods 
    }
    
    public abstract class PrinterSpareSsdLabel : PrinterLabel
    {
        #region Constructors (1) 

        protected PrinterSpareSsdLabel(string partNumber)
            : base(partNumber)
        {
        }

        #endregion Constructors 

        #region Fields (1) 

        /// <summary>
        /// Given in millimetres and converted to page units by the base class.
        /// </summary>
        private static readonly SizeF PaperSize = new SizeF(62, 37);

        #endregion Fields 

        #region Properties (2) 

        /// <summary>
        /// False keeps portrait orientation, so the drawing size equals the paper size.
        /// </summary>
        protected override bool IsPrintedVertically
        {
            get { return false; }
        }

        protected override SizeF SizeInMillimeters
        {
            get { return PaperSize; }
        }

        #endregion Properties 
    }
}
