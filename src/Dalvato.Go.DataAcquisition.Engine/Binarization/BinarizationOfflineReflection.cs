namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    using System;
    using System.Collections.Generic;
    using BusinessObjects;
    using Conversion;

    /// <summary>
    /// Provides facilities to get the object property also via type/property id (used by binarization module)
    /// </summary>
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// Constructors are keyed by type id alone; the getter and setter tables below are keyed by
        /// the mixed key of type id and property id.
        /// </summary>
        private static Dictionary<uint, ArgumentsEvaluator> constructors;
        private static Dictionary<uint, ValueGetter> propertyGetters;
        private static Dictionary<uint, ValueSetter> propertySetters;
        private static Dictionary<uint, Type> typesById;
        private static Dictionary<Type, uint> idsByType;
        private static Dictionary<uint, BinarizationCategory> categoriesById;
        private static Dictionary<uint, uint[]> propertyListsById;

        /// <summary>
        /// Initializes static members of the <see cref="BinarizationOfflineReflection" /> class.
        /// </summary>
        static BinarizationOfflineReflection()
        {
            // The capacities only presize the tables to avoid rehashing while they are filled;
            // they set no limit on the entry count.
            constructors = new Dictionary<uint, ArgumentsEvaluator>(3072);
            propertyGetters = new Dictionary<uint, ValueGetter>(3072);
            propertySetters = new Dictionary<uint, ValueSetter>(3072);
            typesById = new Dictionary<uint, Type>(1064);
            idsByType = new Dictionary<Type, uint>(1064);
            categoriesById = new Dictionary<uint, BinarizationCategory>(1064);
            propertyListsById = new Dictionary<uint, uint[]>(1064);
            // Runs once, after every table is allocated, because filling them needs all seven to
            // exist.
            InitializeDictionaries();
        }

        /// <summary>
        /// Invokes the given constructor.
        /// </summary>
        /// <param name="typeId">The type id.</param>
        /// <param name="args">The args vector.</param>
        /// <param name="obj">The instantiated object.</param>
        /// <returns>Flag indicating if the constructor has been found</returns>
        public static bool InvokeConstructor(uint typeId, int[] args, out object obj)
        {
            // Left null when the type id has no constructor, so a false result always comes with a
            // null object.
            obj = null;

            if (constructors.ContainsKey(typeId))
            {
                // The args vector is passed unchanged; its length and meaning are up to the
                // evaluator registered for this type.
                obj = constructors[typeId].Invoke(args);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the object property.
        /// </summary>
        /// <param name="typeId">The type id.</param>
        /// <param name="propId">The prop id.</param>
        /// <param name="mainObj">The object being manipulated.</param>
        /// <param name="valueObj">The value object.</param>
        /// <returns>Flag indicating if the property has been set or not</returns>
        public static bool SetProperty(uint typeId, uint propId, object mainObj, object valueObj)
        {
            // The setter table holds one entry per type/property pair, so the lookup uses the same
            // mixed key that GetProperty builds.
            uint key = BinarizationHelpers.ComputeMixedKey(typeId, propId);

            if (propertySetters.ContainsKey(key))
            {
                propertySetters[key].Invoke(mainObj, valueObj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the object property.
        /// </summary>
        /// <param name="typeId">The type id.</param>
        /// <param name="propId">The prop id.</param>
        /// <param name="mainObj">The object being manipulated.</param>
        /// <param name="valueObj">The value object.</param>
        /// <returns>Flag indicating if the property has been obtained or not</returns>
        public static bool GetProperty(uint typeId, uint propId, object mainObj, out object valueObj)
        {
            uint key = BinarizationHelpers.ComputeMixedKey(typeId, propId);

            // The out value must be assigned on every path, so it starts as null and stays null
            // when no getter is registered.
            valueObj = null;

            // An unknown pair returns false rather than throwing, so callers can skip properties
            // this side does not support.
            if (propertyGetters.ContainsKey(key))
            {
                valueObj = propertyGetters[key].Invoke(mainObj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the property list given an object type
        /// </summary>
        /// <param name="typeId">The type Id.</param>
        /// <returns>The property list <remarks>can be null</remarks></returns>
        public static uint[] GetPropertyList(uint typeId)
        {
            // A type with no property list gives null, not an empty array, so callers must check
            // for null.
            if (propertyListsById.ContainsKey(typeId))
            {
                return propertyListsById[typeId];
            }

            return null;
        }

        /// <summary>
        /// Determines whether this instance contains the object type id.
        /// </summary>
        /// <param name="typeId">The type id.</param>
        /// <returns>If the given type is supported</returns>
        public static bool ContainsTypeId(uint typeId)
        {
            return typesById.ContainsKey(typeId);
        }

        /// <summary>
        /// Determines whether this instance contains the object type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>If the given type is supported</returns>
        public static bool ContatinsType(Type type)
        {
            return idsByType.ContainsKey(type);
        }

        /// <summary>
        /// Gets the object type given the object type id.
        /// </summary>
        /// <param name="typeId">The type id.</param>
        /// <returns>The object type</returns>
        public static Type GetType(uint typeId)
        {
            // Unlike the Contains methods, this indexer throws KeyNotFoundException for an unknown
            // id; call ContainsTypeId first when the id may be unsupported.
            return typesById[typeId];
        }

        /// <summary>
        /// Gets the object type id given the object type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The object id</returns>
        public static uint GetTypeId(Type type)
        {
            // Throws KeyNotFoundException for a type with no id; ContatinsType is the matching
            // check.
            return idsByType[type];
        }

        /// <summary>
        /// Gets the type category given the object type id.
        /// </summary>
        /// <param name="typeId">The type id.</param>
        /// <returns>The type category</returns>
        public static BinarizationCategory GetTypeCategory(uint typeId)
        {
            // Throws KeyNotFoundException when the type id has no category entry.
            return categoriesById[typeId];
        }
    }
}
