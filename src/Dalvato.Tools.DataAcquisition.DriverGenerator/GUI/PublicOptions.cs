/*
 * Publishes the BindToGUIAttribute properties of T marked PublishTo3rdParty as a serializable list
 * of numbered Boolean OptionItem entries. The private Skeleton, built in the constructor, maps
 * each Id back to its property. InitValues fills Options with the same entries set to false, and
 * SetOptions copies the Options values onto an object of T by matching Ids. Ids follow the order
 * of GetProperties, so writer and reader agree only while T's properties stay the same.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Common.GUIBinding;
using System.Xml.Serialization;
using System.Reflection;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    [Serializable]
    public class PublicOptions<T>
    {
        public PublicOptions()
        {
            Skeleton = createSkeleton<T>();
        }

        public List<OptionItem> Options { get; set; }
        /// <summary>
        /// Rebuilt by the constructor, so an instance created during deserialization still has the
        /// Id-to-property map.
        /// </summary>
        private List<OptionItem> Skeleton { get; set; } // not serialized

        public void InitValues()
        {
            Options = createSkeleton<T>(); // used for initializing with default option values
        }

        /// <summary>
        /// Options must already be set, by InitValues or by deserialization; an Id with no skeleton
        /// entry is skipped without error.
        /// </summary>
        public void SetOptions(T obj)
        {
            foreach (OptionItem item in Options)
            {
                foreach (OptionItem skeletonItem in Skeleton)
                {
                    if (item.Id == skeletonItem.Id)
                    {
                        skeletonItem.LinkedProperty.SetValue(obj, item.Value, null);
                        break;
                    }
                }
            }
        }
        private static List<OptionItem> createSkeleton<C>()
        {
            Int32 idCounter = 0;
            List<OptionItem> result = new List<OptionItem>();
            Type type = typeof(C);
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo p in properties)
            {
                Object[] attributes = p.GetCustomAttributes(typeof(BindToGUIAttribute), true);
                foreach (Object attribute in attributes)
                {
                    BindToGUIAttribute bindToGUIAttribute = attribute as BindToGUIAttribute;
                    if (bindToGUIAttribute != null && bindToGUIAttribute.PublishTo3rdParty)
                    {
                        OptionItem newItem = new OptionItem();
                        // Ids run 0, 1, 2 and so on over published attributes only, so unpublished
                        // properties take no number.
                        newItem.Id = idCounter++;
                        newItem.Description = bindToGUIAttribute.Description;
                        newItem.Value = false;
                        newItem.LinkedProperty = p;
                        result.Add(newItem);
                    }
                }
            }
            return result;
        }
    }

    [Serializable]
    public class OptionItem
    {
        public Int32 Id { get; set; }
        public String Description { get; set; }
        public Boolean Value { get; set; }
        /// <summary>
        /// Serialized items therefore carry only Id, Description and Value, and a value read from
        /// XML reaches T only through SetOptions and the skeleton's property.
        /// </summary>
        [XmlIgnore]
        public PropertyInfo LinkedProperty { get; set; }
    }
}
