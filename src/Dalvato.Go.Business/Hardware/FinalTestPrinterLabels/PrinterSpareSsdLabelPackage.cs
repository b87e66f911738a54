namespace Dalvato.Go.Business.Hardware.FinalTestPrinterLabels
{
    using System.Drawing;

    /// <summary>
    /// Customized label for the package of a spare SSD
    /// </summary>
    /// <seealso cref="Dalvato.Go.Business.Hardware.FinalTestPrinterLabels.PrinterSpareSsdLabel" />
    public class PrinterSpareSsdLabelPackage : PrinterSpareSsdLabel
    {
        #region Constructor

        public PrinterSpareSsdLabelPackage(string partNumber)
            : base(partNumber)
        {
            // Not much to do here
        }

        #endregion

        #region Properties

        /// <summary>
        /// Computes the artificial bottom margin
        /// </summary>
        protected override float ArtificialBottomMargin
        {
            // The bottom margin keeps the label's aspect ratio: with a right margin of 10, a label
            // 400 wide and 200 high gets a bottom margin of 200 * 10 / 400 = 5.
            get { return this.Height * this.ArtificialRightMargin / this.Width; }
        }

        /// <summary>
        /// Sets the proportion of the artificial right margin in relation to the label width
        /// </summary>
        protected override float ArtificialRightMargin
        {
            // The same value drives the bottom margin, so changing it shifts both margins.
            get { return 10; }
        }

        /// <summary>
        /// Background not dependant on specific part number
        /// </summary>
        protected override string GeneralBackgroundName
        {
            get { return "SsdPackage.bmp"; }
        }

        /// <summary>
        /// Background for a specific part number, if it exists
        /// </summary>
        protected override string SpecificBackgroundName
        {
            // The part number goes into the file name unchanged, so it must not hold characters
            // that are invalid in a file name.
            get { return "SsdPackage_" + this.PartNumber + ".bmp"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prints this instance.
        /// </summary>
        /// <param name="g">The <see cref="Graphics"/>.</param>
        protected override void Print(Graphics g)
        {
            // The base call draws first and the text is drawn afterwards, so the part number and
            // description land on top of the background.
            base.Print(g);

            // Positions are in the units of the given Graphics; the description sits 2 units
            // further right and below the 13-point bold part number.
            int stringIndent = 26;
            var fontPn = new Font("Arial", 13, FontStyle.Bold);
            var fontDescr = new Font("Arial", 5.5F);

            g.DrawString(this.PartNumber, fontPn, Brushes.Black, new PointF(stringIndent, 3));
            g.DrawString(this.GetDescriptionFromTelevisGoPartNumber(), fontDescr, Brushes.Black, new PointF(stringIndent + 2, 24));
            // This runs last, after all drawing on the page is done.
            this.PdfCreatorBugWorkaround(g);
        }

        #endregion
    }
}
