/*
 * Holds a label string paired with the input a user entered for it.
 */
namespace Dalvato.Go.Presentation.Web.Tools
{
    public class LabelUserValueUpdate
    {
        public string label { get; set; }
        public string userInput { get; set; }

    }
}
