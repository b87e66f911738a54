using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters
{
    /// <summary>
    /// An attribute that can be used to order the
    /// properties in the order given in a type converter test.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class PropertyGridOrderAttribute : Attribute
    {
        /// <summary>
        /// A lower order places the property higher in the PropertyGrid; properties without this
        /// attribute count as 0.
        /// </summary>
        public PropertyGridOrderAttribute(int order)
        {
            AttributeOrder = order;
        }

        public int AttributeOrder { get; private set; }
    }

    /// <summary>
    /// A class used to sort the properties as they are defined.
    /// </summary>
    /// <remarks>
    /// The original implementation of this class used a numeric sort order saved
    /// as a <see cref="string"/> in each property's <see cref="DescriptionAttribute"/>
    /// attribute, but since property <i>descriptions</i> are meant to be translated,
    /// that was not a valid place for the sort order value.
    /// This implementation leaves <see cref="DescriptionAttribute"/> alone and uses
    /// the new property <i>custom attribute</i> <see cref="PropertyGridOrderAttribute"/>
    /// for the sort order value.
    /// For an example of how to apply this, search for such usage in the
    /// <c>Fieldbus</c> project structure.
    /// </remarks>
    /// <remarks>
    /// http://www.codeproject.com/Articles/176646/Controlling-the-Order-of-Properties-in-the-Visual
    /// https://bytes.com/topic/c-sharp/answers/513797-how-sort-properties-propertygrid
    /// </remarks>
    internal class PropertyGridOrderExtended : IComparable
    {
        /// <summary>
        /// Sort key for one property: order value first, then name.
        /// </summary>
        public PropertyGridOrderExtended(string attributeName, int order)
        {
            ThisOrder = order;
            AttributeName = attributeName;
        }

        public int ThisOrder { get; private set; }

        public string AttributeName { get; private set; }

        /// <summary>
        /// Orders by ThisOrder, then by ordinal name comparison, so equal orders fall back to
        /// alphabetical. Example: (B,1) &lt; (A,2), and (A,2) &lt; (B,2). Casting throws if obj is
        /// another type.
        /// </summary>
        public int CompareTo(object obj)
        {
            int secondOrder = ((PropertyGridOrderExtended)obj).ThisOrder;
            if (ThisOrder == secondOrder)
            {
                string secondName = ((PropertyGridOrderExtended)obj).AttributeName;
                return String.Compare(AttributeName, secondName);
            }

            // Explicit comparison rather than subtraction, so extreme order values cannot
            // overflow.
            if (ThisOrder < secondOrder)
            {
                return -1;
            }

            return 1;
        }
    }

    /// <summary>
    /// This is a universal type converter that may be used for all WidgetLibrary classes.
    /// Explanation:
    /// This class uses custom attributes to help sort the properties in the order in which
    /// they are defined to more closely match the format used by the GM
    /// and wcetool2 applications that were written in C++.
    /// To help with debugging, a <see cref="PropertyGridOrderAttribute"/> may be added
    /// to an ordering integer for all values.
    /// This would also make the order of properties in the code more correct
    /// as seen in the PropertyGrid control.
    /// An attribute that can be used to order the
    /// properties in the order given in a type converter test.
    /// </summary>
    internal class UniversalTypeConverter<T> : TypeConverter
    {
        /// <summary>
        /// Gets a value indicating whether this converter supports enumerating and sorting the object's properties.
        /// </summary>
        /// <param name="context">A System.ComponentModel.ITypeDescriptorContext that provides a format context.</param>
        /// <returns>
        /// true if <see cref="M:System.ComponentModel.TypeConverter.GetProperties(System.Object)"/> should be called to
        /// find the properties of this object; otherwise, false.</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Properties are read from T, not from the instance's runtime type, so subclass-only
        /// properties are not listed.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc =
                TypeDescriptor.GetProperties(typeof(T), attributes);

            ArrayList sortedOrderExtended = new ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                var attr = (PropertyGridOrderAttribute)
                    pd.Attributes[typeof(PropertyGridOrderAttribute)];

                PropertyGridOrderExtended oe;
                if (null != attr)
                {
                    // use .NET custom attribute
                    oe = new PropertyGridOrderExtended(pd.Name, attr.AttributeOrder);
                }
                else
                {
                    // use zero for all that are not marked
                    oe = new PropertyGridOrderExtended(pd.Name, 0);
                }

                sortedOrderExtended.Add(oe);
            }

            sortedOrderExtended.Sort();
            ArrayList names = new ArrayList();
            foreach (PropertyGridOrderExtended i in sortedOrderExtended)
            {
                names.Add(i.AttributeName);
            }

            // The sort uses the names in the order built above; duplicate names would simply
            // follow the first.
            return pdc.Sort((string[])names.ToArray(typeof(string)));
        }
    }
}
