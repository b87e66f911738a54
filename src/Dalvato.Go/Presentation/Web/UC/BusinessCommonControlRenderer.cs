/*
 * Builds HTML select elements as strings for ports, protocols and fieldbuses, using the same value
 * for the name and id attributes. All three methods work through one StringBuilder per thread,
 * which each call clears before writing and then copies into a new string. Ports preselect the
 * first entry, fieldbuses preselect a matching id, and protocols preselect nothing.
 */
using Dalvato.Go.Backend.Shared.Dto;
using System;
using System.Collections.Generic;
using System.Text;

namespace Dalvato.Go.Presentation.Web.UC
{
    internal static class BusinessCommonControlRenderer
    {
        /// <summary>
        /// ThreadStatic gives each thread its own builder, and a field initializer would run only
        /// on the first thread, which is why ResetStringBuilder creates it lazily.
        /// </summary>
        [ThreadStatic]
        private static StringBuilder _builder;

        private static void ResetStringBuilder()
        {
            if (_builder == null)
            {
                _builder = new StringBuilder();
            }
            // Clearing by removing all characters keeps the allocated capacity for the next call.
            _builder.Remove(0, _builder.Length);
        }

        public static string PortSelect(string controlId, List<string> portNames)
        {
            ResetStringBuilder();
            _builder.Append("<select name=\"").Append(controlId).Append("\" id=\"").Append(controlId).Append("\">");
            var isFirst = true;
            foreach (var portName in portNames)
            {
                _builder.Append("<option ");
                // Only the first port is preselected; an empty list yields a select with no
                // options.
                if (isFirst)
                {
                    _builder.Append("selected=\"selected\" ");
                }
                // The port name fills both the value attribute and the visible text.
                _builder.AppendFormat((IFormatProvider)null, "value=\"{0}\">{0}</option>", portName);
                isFirst = false;
            }
            _builder.Append("</select>");
            return _builder.ToString();
        }

        public static string ProtocolSelect(string controlId, List<IdNameDto<int, string>> protocols)
        {
            ResetStringBuilder();
            _builder.Append("<select name=\"").Append(controlId).Append("\" id=\"").Append(controlId).Append("\">");
            foreach (var protocol in protocols)
            {
                // No option is marked selected, so the browser shows the first protocol.
                _builder.Append("<option value=\"").Append(protocol.Id).Append("\">").Append(protocol.Name).Append("</option>");
            }
            _builder.Append("</select>");
            return _builder.ToString();
        }

        public static string FieldbusSelect(string name, int selectedId, List<IdNameDto<int, string>> fieldbusList)
        {
            ResetStringBuilder();
            _builder.Append("<select name=\"").Append(name).Append("\" id=\"").Append(name).Append("\">");
            foreach (var fieldbus in fieldbusList)
            {
                _builder.Append("<option value=\"").Append(fieldbus.Id).Append("\"");
                // -1 means no selection; otherwise the option whose Id equals selectedId is
                // marked, e.g. selectedId 3 marks the entry with Id 3.
                if (selectedId != -1 && selectedId == fieldbus.Id)
                {
                    _builder.Append(" selected=\"selected\"");
                }
                _builder.Append(">").Append(fieldbus.Name).Append("</option>");
            }
            _builder.Append("</select>");
            return _builder.ToString();
        }
    }
}
