namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using Conversion;

    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// Fills the tables from the archive attributes, as the driver generator's
        /// TypeArchiveAnalyzer and BinarizationRobot read them: every [ArchiveType] of this
        /// assembly and every [ArchiveBasicType] field of TypeCodes gives a type id; every
        /// [ArchiveProperty] of a registered type gives a property id with its getter and setter
        /// (legacy properties are only read back, never written).
        /// </summary>
        private static void InitializeDictionaries()
        {
            foreach (Type type in typeof(BinarizationOfflineReflection).Assembly.GetTypes())
            {
                foreach (ArchiveTypeAttribute attribute in type.GetCustomAttributes(typeof(ArchiveTypeAttribute), false))
                {
                    RegisterType(attribute.Key, attribute.Type ?? type);
                }
            }

            foreach (FieldInfo field in typeof(TypeCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                foreach (ArchiveBasicTypeAttribute attribute in field.GetCustomAttributes(typeof(ArchiveBasicTypeAttribute), false))
                {
                    uint typeId = (uint)field.GetValue(null);
                    if (!typesById.ContainsKey(typeId) && !idsByType.ContainsKey(attribute.BasicType))
                    {
                        RegisterType(typeId, attribute.BasicType);
                    }
                }
            }
        }

        private static void RegisterType(uint typeId, Type type)
        {
            typesById.Add(typeId, type);
            idsByType.Add(type, typeId);
            BinarizationCategory category = GetCategory(type);
            categoriesById.Add(typeId, category);

            if (category == BinarizationCategory.Array)
            {
                Type elementType = type.GetElementType();
                constructors.Add(typeId, args => args == null || args.Length != type.GetArrayRank() ? null : Array.CreateInstance(elementType, args));
                propertyListsById.Add(typeId, new uint[0]);
                return;
            }

            if (category != BinarizationCategory.DefaultObject && category != BinarizationCategory.IDictionary && category != BinarizationCategory.IList)
            {
                return;
            }

            if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                constructors.Add(typeId, args => args == null || args.Length != 0 ? null : Activator.CreateInstance(type, true));
            }

            List<uint> propertyIds = new List<uint>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ArchivePropertyAttribute attribute = (ArchivePropertyAttribute)Attribute.GetCustomAttribute(property, typeof(ArchivePropertyAttribute), true);
                if (attribute == null || attribute.Id == ArchivePropertyAttribute.DONT_INCLUDE_PROPERTY_ID || propertyIds.Contains(attribute.Id))
                {
                    continue;
                }

                uint key = BinarizationHelpers.ComputeMixedKey(typeId, attribute.Id);
                MethodInfo setter = property.GetSetMethod(true);
                MethodInfo getter = property.GetGetMethod(true);
                if (setter != null)
                {
                    propertySetters.Add(key, (target, value) => setter.Invoke(target, new object[] { value }));
                }
                if (getter != null && !attribute.IsLegacy)
                {
                    propertyGetters.Add(key, target => getter.Invoke(target, null));
                }
                propertyIds.Add(attribute.Id);
            }

            propertyListsById.Add(typeId, propertyIds.ToArray());
        }

        /// <summary>
        /// The order matters: enums are value types and arrays are lists, so those come first.
        /// </summary>
        private static BinarizationCategory GetCategory(Type type)
        {
            if (type == typeof(NullObject))
            {
                return BinarizationCategory.NullObject;
            }
            if (type.IsEnum)
            {
                return BinarizationCategory.Enum;
            }
            if (type.IsValueType)
            {
                return BinarizationCategory.ValueType;
            }
            if (type == typeof(string))
            {
                return BinarizationCategory.String;
            }
            if (type == typeof(Type))
            {
                return BinarizationCategory.Type;
            }
            if (type.IsArray)
            {
                return BinarizationCategory.Array;
            }
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                return BinarizationCategory.IDictionary;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                return BinarizationCategory.IList;
            }
            return BinarizationCategory.DefaultObject;
        }
    }
}
