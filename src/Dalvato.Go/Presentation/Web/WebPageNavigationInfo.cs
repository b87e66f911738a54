using Dalvato.Go.Common.Helpers;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Dalvato.Go.Presentation.Web
{
    [XmlRoot("navigationInfo")]
    public class WebPageNavigationInfo
    {
        private System.Collections.Generic.List<QueryItem> _queryArguments;

        public WebPageNavigationInfo()
        {
        }

        public WebPageNavigationInfo(string path, params string[] queryArgumentsAndValues)
        {

            if (queryArgumentsAndValues.Length % 2 != 0)
            {
                throw new ArgumentException("Constructor must have an odd number of arguments (path + couples of query and values)");
            }
            Path = path;
            for (int i = 0; i < queryArgumentsAndValues.Length; i += 2)
            {
                QueryArguments.Add(new QueryItem()
                {
                    Argument = queryArgumentsAndValues[i],
                    Value = queryArgumentsAndValues[i + 1],
                });
            }
        }

        [XmlAttribute("path")]
        public string Path { get; set; }

        [XmlElement("queryItem")]
        public System.Collections.Generic.List<QueryItem> QueryArguments
        {
            get
            {
                return _queryArguments ?? (_queryArguments = new System.Collections.Generic.List<QueryItem>());
            }
            set
            {
                _queryArguments = value;
            }
        }

        public static WebPageNavigationInfo Deserialize(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return GenericSerializer.Deserialize<WebPageNavigationInfo>(text);
        }

        public static string Serialize(WebPageNavigationInfo info)
        {
            if (info == null)
            {
                return null;
            }
            return GenericSerializer.Serialize(info);
        }

        public string GetUrl()
        {
            var texts = QueryArguments.Select(q => System.Web.Legacy.HttpUtility.ToUrlEncoded(q.Argument) + "=" + System.Web.Legacy.HttpUtility.ToUrlEncoded(q.Value));
            var allQuery = string.Join("&", texts);
            var enc = System.Web.Legacy.HttpUtility.ToUrlEncodedPath(Path);
            if (string.IsNullOrEmpty(allQuery))
            {
                return enc;
            }
            return enc + "?" + allQuery;
        }
    }

    public class QueryItem
    {
        public QueryItem()
        { }

        [XmlAttribute("argument")]
        public string Argument { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
