/*
 * Holds one device's values as named groups and flattens them into the XML "field" list. Values
 * enter through IntroduceGroupAndAddValue, which reuses or creates a FieldGroup by name. Close
 * then walks the groups in insertion order and emits one RecordField per slot of each valid group.
 * The Fields getter builds that list only when none exists yet, so groups added after the first
 * read are not reflected until Close runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using FieldGroupPair = Dalvato.Go.Common.DataTypes.Pair<string, string>;


namespace Dalvato.Go.Business.Services.Algorithms
{
    [Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public sealed class DeviceRecord
    {
        [XmlAttribute("coordinates")]
        public string Coordinates
        {
            get { return DeviceCoordinates.ToString(); }
            set { DeviceCoordinates = DeviceCoordinates.TryParse(value); }
        }

        [XmlElement("field")]
        public List<RecordField> Fields
        {
            get
            {
                // The list is built on first read only; an existing list is returned as it is,
                // even if Groups changed since it was built.
                if(_fields == null)
                    Close();
                return _fields;
            }
            set
            {
                Close();
            }
        }

        /// <remarks>Ignored on serialization.</remarks>
        [XmlIgnore]
        public DeviceCoordinates DeviceCoordinates { get; set; }

        [XmlIgnore]
        public List<FieldGroup> Groups { get { return _groups ?? (_groups = new List<FieldGroup>()); } set { _groups = value; } }

        [XmlIgnore]
        public bool IsValid { get { return Groups.All(g => g.IsValid); } }

        /// <summary>
        /// The list is rebuilt from scratch and invalid groups are skipped entirely, so it holds
        /// only groups that gathered at least Min values.
        /// </summary>
        public void Close()
        {
            _fields = new List<RecordField>();
            foreach (var group in Groups)
            {
                if (group.IsValid)
                {
                    for (int i = 1; i <= group.Max; i++)
                    {
                        
                        // Slots past the gathered values, up to Max, get placeholders with an
                        // empty value; e.g. a group "temp" with Max 3 and two values yields temp1,
                        // temp2 and temp3, the last one empty.
                        var field = ((i) <= (group.Fields.Count)) ? group.Fields[i-1] : new RecordField{Value=string.Empty};
                        // With Max 1 the bare group name is used, so a single-value group "temp"
                        // gives "temp", not "temp1"; the group's own RecordField objects are
                        // renamed in place.
                        field.FieldName = (group.Max == 1) ? (group.GroupName) : (group.GroupName + (i));
                        _fields.Add(field);
                    }
                }
            }
        }

        public FieldGroup IntroduceGroup(string groupName, int min, int max)
        {
            // A group that already exists is returned unchanged, and the min and max of this call
            // are ignored for it.
            var result = Groups.FirstOrDefault(g => (g.GroupName == groupName));
            if (result == null)
                Groups.Add(result = new FieldGroup(groupName, min, max));
            return result;
        }

        public void IntroduceGroupAndAddValue(string groupName, int min, int max, string value)
        {
            var fieldGroup = IntroduceGroup(groupName, min, max);
            fieldGroup.Add(value);
        }

        private List<RecordField> _fields;
        private List<FieldGroup> _groups;
    }
}
