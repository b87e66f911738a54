/*
 * Sorts incoming values by device into DeviceRecords and prunes the set to a bounded result. Add
 * may be called once per group, and each call spreads its pairs over records matched by
 * DeviceCoordinates. Close must come last: it gives every record each filter's group, builds each
 * record's field list, drops invalid records and keeps at most Max of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Filters.Orthogonal;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using ValuePair = Dalvato.Go.Common.DataTypes.Pair<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, string>;


namespace Dalvato.Go.Business.Services.Algorithms
{
    [Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public sealed class DeviceRecordSet
    {
        [XmlAttribute("identifier")]
        public string Identifier { get; set; }

        [XmlElement("record")]
        public List<DeviceRecord> Records { get { return _records ?? (_records = new List<DeviceRecord>()); } set { _records = value; } }

        [XmlIgnore]
        public int Max
        {
            get
            {
                return (_max).NoLessThan(1);
            }
            set
            {
                _max = value.NoLessThan(1);
            }
        }
        
        public void Add(string groupName, int min, int max, IEnumerable<ValuePair> pairs)
        {
            foreach(var pair in pairs)
            {
                var coordinates = pair.FirstItem.DeviceCoordinates;
                // Records are matched with the == operator of DeviceCoordinates; a record is
                // created the first time a device is seen, so records keep the order of first
                // appearance.
                var device = Records.FirstOrDefault(r => r.DeviceCoordinates == coordinates);
                if(device==null)
                    Records.Add(device = new DeviceRecord { DeviceCoordinates = coordinates });
                // Values past a group's Max are dropped by FieldGroup.Add.
                device.IntroduceGroupAndAddValue(groupName, min, max, pair.SecondItem);
            }
        }

        public void Close(IEnumerable<SubsidiaryFilter> subsidiaryFilters)
        {
            // Each filter's group is added to every record, even one with no values for it, so a
            // record lacking a group whose Min is above zero becomes invalid, and one whose Min is
            // zero gets empty placeholder fields.
            foreach (var l in subsidiaryFilters)
            {
                var groupName = l.Group;
                foreach (var r in Records)
                    r.IntroduceGroup(groupName, l.Min, l.Max);
            }

            // Order matters: groups are introduced before Close so they appear in the field lists,
            // and validity is checked only after it.
            Records.ForEach(r => r.Close());
            Records.RemoveAll(r => !r.IsValid);
            var count = Records.Count;
            if (count > Max)
            {
                // Truncation keeps the first Max valid records; e.g. Max 2 with 5 records left
                // removes 3 records starting at index 2.
                Records.RemoveRange(Max, count - Max);
            }
        }

        private int _max;
        private List<DeviceRecord> _records;
    }
}
