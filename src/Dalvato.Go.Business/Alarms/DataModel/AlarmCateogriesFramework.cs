/*
 * Holds a loaded alarm configuration: a list of categories, plus actions and timeframes registered
 * under string ids. The Add overloads fill it and are chosen by argument type. Action and
 * Timeframe look items up by id and return null when the id is unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Alarms.DataModel
{
    public class AlarmCateogriesFramework 
    {
        readonly Dictionary<string, AbstractBusinessAction> ActionsDictionary = new Dictionary<string,AbstractBusinessAction>();
        readonly Dictionary<string, AbstractTimeframe> TimeframesDictionary = new Dictionary<string, AbstractTimeframe>();
        /// <summary>
        /// The field is readonly only as a reference, so callers can change the list directly as
        /// well as through Add.
        /// </summary>
        public readonly List<AlarmCategory> Categories = new List<AlarmCategory>();

        /// <summary>
        /// Builds a new list from the dictionary values on each read, so changing the returned list
        /// does not change the registry.
        /// </summary>
        public List<AbstractBusinessAction> Actions
        {
            get { return ActionsDictionary.Values.ToList(); }
        }

        public List<AbstractTimeframe> Timeframes
        {
            get { return TimeframesDictionary.Values.ToList(); }
        }

        public AbstractBusinessAction Action(string id)
        {
            // A null id throws from ContainsKey instead of returning null.
            return ActionsDictionary.ContainsKey(id) ? ActionsDictionary[id] : null;
        }

        public void Add(AlarmCategory category)
        {
            Categories.Add(category);
        }

        public void Add(string id, AbstractBusinessAction action)
        {
            ActionsDictionary.Introduce(id, action);            
        }

        public void Add(string id, AbstractTimeframe timeframe)
        {
            TimeframesDictionary.Introduce(id, timeframe);
        }

        public AbstractTimeframe Timeframe(string id)
        {
            return TimeframesDictionary.ContainsKey(id) ? TimeframesDictionary[id] : null;
        }
    }
}
