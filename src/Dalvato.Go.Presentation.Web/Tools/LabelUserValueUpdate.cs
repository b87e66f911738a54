using System.Web;

namespace Dalvato.Go.Presentation.Web.Tools
{
    /// <summary>
    /// this class allows JSon serialization for string[] result
    /// </summary>
    public class LabelUserValueUpdate
    {
        /// <summary>
        /// label
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// user input
        /// </summary>
        public string userInput { get; set; }
    }
}
