using System.Collections.Generic;

namespace Dalvato.Go.Common.UIData
{
    /// <summary>
    /// The UI data of a set of objects; a field is the item whose label is the field name.
    /// </summary>
    public sealed class UIData
    {
        public UIData(IUIable[] objects)
        {
            Objects = objects;
        }

        public IUIable[] Objects { get; }

        /// <summary>
        /// Validates the value and, if valid, stores it through the field's setter.
        /// </summary>
        /// <returns>False if no field has that name or the value is not valid.</returns>
        public static bool SetField(string fieldName, string value, UIData configuration)
        {
            UIDataItem item = configuration?.FindField(fieldName);
            return item != null && !item.Set(value).IsError;
        }

        /// <summary>
        /// Validates the value without storing it.
        /// </summary>
        public static bool VerifyField(string fieldName, string value, UIData configuration)
        {
            UIDataItem item = configuration?.FindField(fieldName);
            return item != null && !item.Validate(value).IsError;
        }

        private UIDataItem FindField(string fieldName)
        {
            if (Objects == null)
                return null;
            foreach (IUIable dataObject in Objects)
            {
                UIDataItem found = dataObject == null ? null : FindField(dataObject.SeedMap, fieldName);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static UIDataItem FindField(IEnumerable<UIDataItem> items, string fieldName)
        {
            if (items == null)
                return null;
            foreach (UIDataItem item in items)
            {
                if (item.Type != UIType.Block && item.Label == fieldName)
                    return item;
                UIDataItem found = FindField(item.Children, fieldName);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
