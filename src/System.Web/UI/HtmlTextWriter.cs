/*
 * Builds HTML markup in an in-memory string buffer. Attribute and style calls collect into pending
 * builders that the next RenderBeginTag or RenderSingleTag writes out and then resets, so
 * attributes must be added before the tag they belong to. RenderBeginTag pushes each tag name onto
 * a stack. RenderEndTag and RenderAllMissingEndTags pop that stack, which closes tags in reverse
 * order. The finished text can then be copied to a stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace System.Web.UI
{
    /// <summary>
    /// Classe ereditata dalla classe "HtmlTextWriter" di ASP.Net
    /// </summary>
    public class HtmlTextWriter : StringWriter
    {
        public void AddAttribute(string name, string value)
        {
            _attributes.AppendFormat(" {0}=\"{1}\"", name, value);
        }

        public void AddStyleAttribute(string name, string value)
        {
            // Style pairs collect back to back, so ("color","red") followed by ("width","2px")
            // gives color:red;width:2px; and both are written inside one style attribute.
            this._styleattributes.Append(name).Append(":").Append(value).Append(";");
        }

        public void RenderBeginTag(string tag)
        {
            var sb = new StringBuilder();
            if (tag == null) throw new ArgumentNullException("tag");

            sb.Append("<").Append(tag);

            if (_attributes.Length > 0)
                sb.Append(" ").Append(this._attributes);

            if (this._styleattributes.Length > 0)
                sb.Append(" style=\"").Append(this._styleattributes).Append("\"");

            sb.Append(">");

            Write(sb.ToString());

            // Fresh builders are made after each tag is written, so these attributes do not carry
            // over to the next tag.
            _attributes = new StringBuilder();
            this._styleattributes = new StringBuilder();

            // The tag name is saved so that RenderEndTag can write the matching closing tag later.
            _tags.Push(tag);
        }

        public void RenderEndTag()
        {
            // Closes the most recently opened tag; if no tag is open, it throws instead of writing
            // a stray end tag.
            if (_tags.Count > 0)
                Write("</" + _tags.Pop() + ">");
            else
                throw new InvalidOperationException("No tag open!");
        }

        public void RenderSingleTag(string tag)
        {
            if (tag == null) throw new ArgumentNullException("tag");

            Write("<" + tag);
            if (_attributes != null) Write(" " + _attributes);

            if (this._styleattributes.Length > 0)
                Write(" style=\"" + this._styleattributes + "\"");

            // A self-closing tag is not pushed onto the stack, so it needs no RenderEndTag.
            Write(" />");

            _attributes = new StringBuilder();
            this._styleattributes = new StringBuilder();
        }

        private Stack<string> _tags = new Stack<string>();
        private StringBuilder _attributes = new StringBuilder();
        private StringBuilder _styleattributes = new StringBuilder();

        public override void WriteLine(string line)
        {
            // A line break is written as an HTML <br /> instead of a newline character.
            Write(line + "<br />");
        }

        public override void Write(string value)
        {
            base.Write(value);
        }

        public void WriteFormat(string format, object arg0)
        {
            Write(string.Format(format, arg0));
        }

        public void WriteFormat(string format, object arg0, object arg1)
        {
            Write(string.Format(format, arg0, arg1));
        }

        public void WriteFormat(string format, params object[] args)
        {
            Write(string.Format(format, args));
        }

        /// <summary>
        /// Svuota il buffer di scrittura dello stream
        /// </summary>
        public void Clear()
        {
            Flush();
            // Forgets any open tags so RenderAllMissingEndTags will not close them; text already
            // written stays in the buffer.
            this._tags.Clear();
        }

        public void RenderAllMissingEndTags()
        {
            // Keeps popping until the stack is empty, so tags close from the innermost outward.
            while (this._tags.Count > 0)
            {
                RenderEndTag();
            }
        }

        public void FlushToStream(Stream stream)
        {
            var w = new StreamWriter(stream);
            w.Write(this.ToString());
            // Flushing pushes the buffered characters into the stream before the method returns.
            w.Flush();
        }

        public override Encoding Encoding
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
