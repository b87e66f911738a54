using System;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>An AUTH method as the server names it, its flag and the step that performs it.</summary>
    internal class AuthMethodMapItem
    {
        public AuthMethodMapItem(string id, AuthMethod authMethod, Type processType)
        {
            Id = id;
            AuthMethod = authMethod;
            ProcessType = processType;
        }

        public string Id { get; }
        public AuthMethod AuthMethod { get; }
        public Type ProcessType { get; }
    }

    /// <summary>An EHLO reply keyword and the function that reads its line.</summary>
    internal class SMTPProcessingMapItem
    {
        public SMTPProcessingMapItem(string keyword, SMTPProcessFunction function)
        {
            _keyword = keyword;
            _function = function;
        }

        public bool IsMatched(string data)
        {
            return data != null && data.StartsWith(_keyword, StringComparison.OrdinalIgnoreCase);
        }

        public bool Process(string data, Message message, SMTPConfiguration configuration, SMTPSession session)
        {
            return _function(data, message, configuration, session);
        }

        private readonly string _keyword;
        private readonly SMTPProcessFunction _function;
    }
}
