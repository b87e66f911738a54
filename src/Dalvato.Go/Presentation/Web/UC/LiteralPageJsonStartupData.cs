/*
 * Emits a script element that assigns a JSON-serialized object to a page-level JavaScript
 * variable, so client script can read the data at startup. SetStartUpData stores the object and
 * the variable name, and Render serializes them at render time before the base output.
 */
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class LiteralPageJsonStartupData : WebUserControl
    {
        private const string JsVariableNameStartUpData = "startUpData";

        /// <summary>
        /// A single static serializer shared by every instance.
        /// </summary>
        private static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        private string _variableName;
        private object _objectToSerialize;

        public LiteralPageJsonStartupData()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetImages()
        {
        }


        /// <summary>
        /// Must be called before rendering; the variable name defaults to "startUpData".
        /// </summary>
        public void SetStartUpData(object startUpData, string jsonDataVariableName = JsVariableNameStartUpData)
        {
            _variableName = jsonDataVariableName;
            _objectToSerialize = startUpData;
        }

        protected override void Render(HtmlTextWriter stream)
        {
            // Serialization happens at render time, so changes made to the object after
            // SetStartUpData still appear; a null object is written as null.
            var serializedObject = JsSerializer.Serialize(_objectToSerialize);
            stream.Write(
                    "<script> var " + _variableName + " = " + serializedObject +
                    ";</script>"
                );
            
            base.Render(stream);
        }
    }
}
