using System;
using System.Collections.Generic;

namespace Dalvato.Tools.LayoutDesigner.Managers
{
    /// <summary>
    /// The layouts opened last, for the Open menu's history slots: at most MaxHistory paths, the
    /// oldest first; opening a path again moves it to the newest place.
    /// </summary>
    public class LayoutHistoryManager
    {
        public const int MaxHistory = 5;
        private readonly Queue<string> _histories = new Queue<string>();

        public void AddHistory(string path)
        {
            List<string> paths = new List<string>(_histories);
            paths.RemoveAll(p => string.Equals(p, path, StringComparison.OrdinalIgnoreCase));
            paths.Add(path);
            if (paths.Count > MaxHistory)
            {
                paths.RemoveRange(0, paths.Count - MaxHistory);
            }
            _histories.Clear();
            paths.ForEach(_histories.Enqueue);
        }

        /// <summary>
        /// A copy of the history, which the caller may empty.
        /// </summary>
        public Queue<string> GetHistoriesQueueCloned()
        {
            return new Queue<string>(_histories);
        }
    }
}
