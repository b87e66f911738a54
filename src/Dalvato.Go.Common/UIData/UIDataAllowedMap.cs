using System;
using System.Collections.Generic;

namespace Dalvato.Go.Common.UIData
{
    /// <summary>
    /// The texts a UI data value may take, each with the value it stands for; texts are matched
    /// without regard to case.
    /// </summary>
    public sealed class UIDataAllowedMap<T>
    {
        private readonly Dictionary<string, T> _map = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

        public UIDataAllowedMap(params KeyValuePair<string, T>[] items)
        {
            foreach (KeyValuePair<string, T> item in items)
                _map.Add(item.Key, item.Value);
        }

        public bool HasValue(string text)
        {
            return text != null && _map.ContainsKey(text);
        }

        public T Get(string text)
        {
            return _map[text];
        }
    }

    public static class UIDataAllowedMaps
    {
        public static readonly UIDataAllowedMap<bool> BOOLEAN_MAP = new UIDataAllowedMap<bool>(
            new KeyValuePair<string, bool>(bool.TrueString, true),
            new KeyValuePair<string, bool>(bool.FalseString, false));

        /// <summary>
        /// Only the true value is allowed.
        /// </summary>
        public static readonly UIDataAllowedMap<bool> BOOLEAN_TRUE_MAP = new UIDataAllowedMap<bool>(
            new KeyValuePair<string, bool>(bool.TrueString, true));
    }
}
