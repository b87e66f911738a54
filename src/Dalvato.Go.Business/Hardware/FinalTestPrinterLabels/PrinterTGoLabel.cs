/*
 * Defines the 50 x 140 mm TelevisGo labels, which are printed turned to landscape, so drawing
 * happens on about 551 x 197 units. The hardware and package variants differ in background files,
 * text positions and fonts. Both print the part number, the decoded description and the date, and
 * add a warranty line and a notice line depending on character 11 of the part number. The hardware
 * label also prints a license code from LicenseWrapper.
 */
#region Namespaces

using System;
using System.Drawing;
using Dalvato.Go.Business.Permissions;

#endregion

namespace Dalvato.Go.Business.Hardware.FinalTestPrinterLabels
{
    public class PrinterTGoLabelHardware : PrinterTGoLabel
    {
        #region Constructors (1) 

        public PrinterTGoLabelHardware(string partNumber)
            : base(partNumber)
        {
        }

        #endregion Constructors 

        #region Properties (3) 

        protected override string GeneralBackgroundName
        {
            get { return "Hardware.bmp"; }
        }

        protected override string SpecificBackgroundName
        {
            // Looked up first; Hardware.bmp is used if this file does not exist.
            get { return "Hardware_" + PartNumber + ".bmp"; }
        }

        protected override float VerticalOffset
        {
            // Shifts only the background image up by 5 units; text positions are not moved.
            get { return -5; }// -5 offset to avoid white borders.
        }

        #endregion Properties 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override void Print(Graphics g)
        {
            base.Print(g);
            string description = GetDescriptionFromTelevisGoPartNumber();
            string licenseCode = LicenseWrapper.Instance.Value;
            Font labelTextFont = new Font("Arial", 12);
            Font valueTextFont = new Font("Arial", 10);

                g.DrawString(PartNumber, valueTextFont, Brushes.Black, new PointF(110, 10));
                g.DrawString(description, valueTextFont, Brushes.Black, new PointF(110, 30));

                const int startX = 13;

                // The length test avoids reading past a short part number, for which the base
                // description is already empty.
                if (PartNumber.Length > 11 && PartNumber[11] == '1')
                {
                g.DrawString("QUAROVIA 3 years warranty", labelTextFont, Brushes.Black, new PointF(startX, 90));
                }

                // '1' prints both the warranty line and the notice line, 'N' prints only the
                // notice, and any other character prints neither.
                if (PartNumber.Length > 11 && (PartNumber[11] == '1' || PartNumber[11] == 'N'))
                {
                    g.DrawString(Wellmec, valueTextFont, Brushes.Black, new PointF(startX, 110));
                }

                g.DrawString("Lic.: " + licenseCode, labelTextFont, Brushes.Black, new PointF(startX, 135));            
        
            // The date at x = 430 stays inside the 551-unit drawing width.
            g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm"), valueTextFont, Brushes.Black, new PointF(430, 150));
        }

        #endregion Methods 
    }

    public abstract class PrinterTGoLabel : PrinterLabel
    {
        #region Constructors (1) 

        protected PrinterTGoLabel(string partNumber)
            : base(partNumber)
        {
        }

        #endregion Constructors 

        #region Fields (1) 

        private static readonly SizeF PaperSize = new SizeF(50, 140);

        #endregion Fields 

        #region Properties (2) 

        protected override bool IsPrintedVertically
        {
            // True makes the base swap width and height and request a landscape page.
            get { return true; }
        }

        protected override SizeF SizeInMillimeters
        {
            get { return PaperSize; }
        }

        #endregion Properties 
    }

    public class PrinterTGoLabelPackage : PrinterTGoLabel
    {
        #region Constructors (1) 

        public PrinterTGoLabelPackage(string partNumber)
            : base(partNumber)
        {
        }

        #endregion Constructors 

        #region Properties (3) 

        protected override string GeneralBackgroundName
        {
            get { return "Package.bmp"; }
        }

        protected override string SpecificBackgroundName
        {
            // Falls back to Package.bmp when this file is missing.
            get { return "Package_" + PartNumber + ".bmp"; }
        }

        protected override float VerticalOffset
        {
            get { return -5; }// -5 offset to avoid white borders.
        }

        #endregion Properties 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override void Print(Graphics g)
        {
            base.Print(g);
            string description = GetDescriptionFromTelevisGoPartNumber();
            string licenseCode = LicenseWrapper.Instance.Value;
            Font labelTextFont = new Font("Arial", 13);
            Font valueTextFont = new Font("Arial", 11);
            Font dateTextFont = new Font("Arial", 9);
            const int startX = 36;
            g.DrawString(PartNumber, labelTextFont, Brushes.Black, new PointF(startX, 8));
            g.DrawString(description, labelTextFont, Brushes.Black, new PointF(startX, 30));
            // The package label shows only the date, placed in the upper right at (468, 62).
            g.DrawString(DateTime.Now.ToString("yyyy-MM-dd"), dateTextFont, Brushes.Black, new PointF(468, 62));
            if (PartNumber.Length > 11 && PartNumber[11] == '1')
            {
                // Here the warranty line sits below the notice line at y = 120, while on the
                // hardware label it sits above.
                g.DrawString("QUAROVIA 3 years warranty", labelTextFont, Brushes.Black, new PointF(startX, 145));
            }

            if (PartNumber.Length > 11 && (PartNumber[11] == '1' || PartNumber[11] == 'N'))
            {
                g.DrawString(Wellmec, valueTextFont, Brushes.Black, new PointF(startX, 120));
            }

        }

        #endregion Methods 
    }
}
