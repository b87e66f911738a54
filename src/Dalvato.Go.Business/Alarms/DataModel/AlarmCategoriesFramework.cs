/*
 * Holds the objects rebuilt from an export, indexed by export id, so categories can be assembled
 * by resolving the string references in their data models. Timeframes and actions are added with
 * their ids and looked up with Action and Timeframe, while categories are only collected.
 */
namespace Dalvato.Go.Business.Alarms.DataModel
{
    using System.Collections.Generic;

    using Dalvato.Go.Business.Actions;
    using Dalvato.Go.Business.Alarms.Timeframes;
    using Dalvato.Go.Common.Helpers;

    public class AlarmCategoriesFramework
    {
        private readonly Dictionary<string, AbstractBusinessAction> _actionsDictionary = new Dictionary<string, AbstractBusinessAction>();
        private readonly List<AlarmCategory> _categories = new List<AlarmCategory>();
        private readonly Dictionary<string, AbstractTimeframe> _timeframesDictionary = new Dictionary<string, AbstractTimeframe>();

        /// <summary>
        /// Dictionary does not guarantee the order of its Values, so callers should not rely on the
        /// order of Actions or Timeframes.
        /// </summary>
        public IReadOnlyList<AbstractBusinessAction> Actions => _actionsDictionary.Values.ToReadOnlyList();

        public IReadOnlyList<AlarmCategory> Categories => _categories.ToReadOnlyList();

        public IReadOnlyList<AbstractTimeframe> Timeframes => _timeframesDictionary.Values.ToReadOnlyList();

        public AbstractBusinessAction Action(string id)
        {
            // Returns null for an unknown id. A null id makes ContainsKey throw
            // ArgumentNullException.
            return !_actionsDictionary.ContainsKey(id) ? null : _actionsDictionary[id];
        }

        public void Add(AlarmCategory category)
        {
            _categories.Add(category);
        }

        public void Add(string id, AbstractBusinessAction action)
        {
            _actionsDictionary.Introduce(id, action);
        }

        public void Add(string id, AbstractTimeframe timeframe)
        {
            _timeframesDictionary.Introduce(id, timeframe);
        }

        public AbstractTimeframe Timeframe(string id)
        {
            return !_timeframesDictionary.ContainsKey(id) ? null : _timeframesDictionary[id];
        }
    }
}
