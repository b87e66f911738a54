namespace Dalvato.Go.DataAcquisition.Engine.ParadigmChange
{
    using Dalvato.Go.DataAcquisition.Common;

    /// <summary>
    /// The tools a driver item must be compatible with to appear in a lean template.
    /// </summary>
    internal static class KeypadModelCompatibility
    {
        /// <summary>
        /// The lean UI is the web application.
        /// </summary>
        public const Tool LEAN_UI = Tool.WebApp;
    }
}
