/*
 * Writes a script block that assigns a server-side object, serialized to JSON, to a page-level
 * JavaScript variable. SetStartUpData stores the object and the variable name. Render then
 * serializes the object and writes the script before the control's normal output.
 */
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class LiteralPageJsonStartupData : WebUserControl
    {
        /// <summary>
        /// A single static serializer is shared by every instance of this control.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();
        private const string JS_VARIABLE_NAME_startUpData = "startUpData";

        string _variableName=null;
        object _objectToSerialize=null;

        public LiteralPageJsonStartupData():base()
        {

        }

        protected override void SetLabels()
        {
         
        }

        protected override void SetImages()
        {
            
        }


        /// <summary>
        /// This call must come before rendering, because both fields start as null. If no name is
        /// given, the variable is called startUpData.
        /// </summary>
        public void SetStartUpData(object startUpData,string jsonDataVariableName= JS_VARIABLE_NAME_startUpData)
        {
            _variableName =jsonDataVariableName;
            _objectToSerialize = startUpData;
        }

        protected override void Render(System.Web.UI.HtmlTextWriter stream)
        {
            // Serialization happens at render time, so changes made to the object after
            // SetStartUpData still appear in the output.
            string jsonSerialized=JsSerializer.Serialize(_objectToSerialize);
            string template = "<script> var {0} = {1};</script>";

            stream.Write(template, _variableName, jsonSerialized);

            // The base output follows the script block.
            base.Render(stream);
        }



    }
}
