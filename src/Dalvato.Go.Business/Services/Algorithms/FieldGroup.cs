/*
 * Collects up to Max values under one group name and reports whether at least Min were gathered.
 * DeviceRecord uses IsValid to decide whether the group reaches its field list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;


namespace Dalvato.Go.Business.Services.Algorithms
{
    public sealed class FieldGroup
    {
        public FieldGroup(string groupName, int min, int max)
        {
            Min = min;
            Max = max;
            GroupName = groupName;
            // Capacity is preset to max; a negative max makes the List constructor throw
            // ArgumentOutOfRangeException.
            _fields = new List<RecordField>(max);
        }

        public List<RecordField> Fields { get { return _fields ?? (_fields = new List<RecordField>(Max)); } set { _fields = value; } }
        private List<RecordField> _fields;

        public string GroupName { get; set; }
        [XmlIgnore]
        public bool IsValid { get { return Fields.Count >= Min; } }
        [XmlIgnore]
        public int Max { get; set; }
        [XmlIgnore]
        public int Min { get; set; }

        public void Add(string value)
        {
            // Values past Max are dropped without notice, so the first ones added are kept.
            if (Fields.Count < Max)
            {
                Fields.Add(new RecordField { Value = value });
            }
        }

    }
}
