using System;
using System.ComponentModel;
namespace Dalvato.Tools.LayoutObjectsLibrary.ParametersWidget
{
    /// <summary>
    /// ParametersTypeConverter
    /// </summary>
    internal class ParametersTypeConverter : TypeConverter
    {
        #region Contructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ParametersTypeConverter"/> class.
        /// </summary>
        public ParametersTypeConverter()
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        /// <param name="context"> An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
        /// <returns>
        /// true if <see cref="M:System.ComponentModel.TypeConverter.GetProperties(System.Object)"/> should be called to find the properties of this object; otherwise, false.
        /// </returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Always reporting support makes the property grid show an expand box and call
            // GetProperties for the nested value.
            return true;
        }

        // Required by the TypeConverter class to define what values to fetch
        /// <summary>
        /// Returns a collection of property descriptors for the object that this value converts.
        /// </summary>
        /// <param name="context">A type descriptor context.</param>
        /// <param name="value">The value to convert to an object that has properties.</param>
        /// <param name="attributes">An array of attributes to use as a filter. This can be null to return all properties.</param>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> with the properties that are exposed for this data type, or null if there are no properties.
        /// </returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Descriptors come from the ParametersData type, not from the runtime type of value,
            // so only ParametersData members are listed; the attributes filter passes through
            // unchanged.
            return TypeDescriptor.GetProperties(typeof(ParametersData), attributes);
        }
        #endregion
    }
}
