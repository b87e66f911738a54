namespace Dalvato.Tools.DataAcquisition.DriverGenerator {
    /// <summary>
    /// Geometry, function code and file name of one on-screen button in a device view.
    /// </summary>
    public class RVDButton : ICode {
        public int Code { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Function { get; set; }
        public string Filename { get; set; }

    }
}
