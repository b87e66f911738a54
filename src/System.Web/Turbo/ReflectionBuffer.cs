namespace System.Web.Turbo
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Helpers;

    /// <summary>
    /// Reflection Buffer.
    /// This static class serves the purpose of extracting information about a type in a lazy way and storing this info so it doesn't have to be extracted more than one time.
    /// </summary>
    public static class ReflectionBuffer
    {
        /// <summary>
        /// The buffer of items a <see cref="ReflectionBufferItem"/>, ordered by type.
        /// </summary>
        private static Dictionary<Type, ReflectionBufferItem> _bufferByType = new Dictionary<Type, ReflectionBufferItem>();

        /// <summary>
        /// The buffer of items a <see cref="ReflectionBufferItem"/>, ordered by type name.
        /// </summary>
        private static Dictionary<string, ReflectionBufferItem> _bufferByName = new Dictionary<string, ReflectionBufferItem>();

        /// <summary>
        /// List of HttpApplication objetcs grouped by path of applications bins folder.
        /// </summary>
        private static Dictionary<string, Pair<List<System.Reflection.ConstructorInfo>, List<Type>>> _httpApplications = new Dictionary<string, Pair<List<ConstructorInfo>, List<Type>>>();

        #region Public Interface

        #region By type/type name

        /// <summary>
        /// Gets the instance of a type, throught its constructor.
        /// </summary>
        /// <param name="name">The name of the type.</param>
        /// <param name="assembly">The assembly where the type is defined.</param>
        /// <returns>An instance of the specified type.</returns>
        public static object GetInstance(string name, Assembly assembly)
        {
            ReflectionBufferItem item = null;

            // Names are looked up by FullName, which GetBufferItem registers. A name not buffered
            // yet is loaded only from the given assembly, even if another assembly defines it.
            bool buffered;
            lock (_bufferByType)
            {
                buffered = _bufferByName.ContainsKey(name);
            }

            if (!buffered)
            {
                // The true argument makes a missing type throw TypeLoadException instead of
                // returning null.
                Type type = assembly.GetType(name, true);
                item = GetBufferItem(type);
            }
            else
            {
                lock (_bufferByType)
                {
                    item = _bufferByName[name];
                }
            }

            return item.GetInstance();
        }

        /// <summary>
        /// Gets the instance of a type, throught its constructor.
        /// </summary>
        /// <param name="type">The type to instantiate.</param>
        /// <returns>An instance of the specified type.</returns>
        public static object GetInstance(Type type)
        {
            ReflectionBufferItem item = GetBufferItem(type);

            return item.GetInstance();
        }

        /// <summary>
        /// Gets an FieldInfo by name from a type.
        /// </summary>
        /// <param name="mainType">The type with the field.</param>
        /// <param name="name">The name of the field.</param>
        /// <returns>The requested FieldInfo. Null value of the field does not exist.</returns>
        public static FieldInfo GetFieldInfo(Type mainType, string name)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetFieldInfo(name);
        }

        /// <summary>
        /// Gets the fields of a type.
        /// </summary>
        /// <param name="mainType">The type with the fields.</param>
        /// <returns>An enumeration of FieldInfos.</returns>
        public static FieldInfo[] GetFields(Type mainType)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetFieldInfos();
        }

        /// <summary>
        /// Gets an PropertyInfo by name from a type.
        /// </summary>
        /// <param name="mainType">The type with the field.</param>
        /// <param name="name">The name of the field.</param>
        /// <returns>The requested PropertyInfo. Null value of the field does not exist.</returns>
        public static PropertyInfo GetPropertyInfo(Type mainType, string name)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetPropertyInfo(name);
        }

        /// <summary>
        /// Gets the properties of a type.
        /// </summary>
        /// <param name="mainType">The type with the fields.</param>
        /// <returns>An enumeration of PropertyInfos.</returns>
        public static PropertyInfo[] GetProperties(Type mainType)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetPropertyInfos();
        }
        
        /// <summary>
        /// Gets an MethodInfo by name from a type.
        /// </summary>
        /// <param name="mainType">The type with the method.</param>
        /// <param name="name">The name of the method.</param>
        /// <returns>The requested MethodInfo. Null value of the method does not exist.</returns>
        public static MethodInfo GetMethod(Type mainType, string name)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetMethodInfo(name);
        }

        /// <summary>
        /// Gets the methods of a type.
        /// </summary>
        /// <param name="mainType">The type with the method.</param>
        /// <returns>An enumeration of MethodInfos.</returns>
        public static MethodInfo[] GetMethods(Type mainType)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetMethodInfos();
        }

        /// <summary>
        /// Gets an MemberInfo by name from a type.
        /// </summary>
        /// <param name="mainType">The type with the method.</param>
        /// <param name="name">The name of the method.</param>
        /// <returns>The requested MemberInfo. Null value of the method does not exist.</returns>
        public static MemberInfo GetMember(Type mainType, string name)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetMember(name);
        }

        /// <summary>
        /// Gets the members of a type.
        /// </summary>
        /// <param name="mainType">The type with the method.</param>
        /// <returns>An enumeration of MemberInfos.</returns>
        public static MemberInfo[] GetMembers(Type mainType)
        {
            ReflectionBufferItem item = GetBufferItem(mainType);

            return item.GetMembers();
        }

        /// <summary>
        /// Gets the HttpApplications inside an application bin folder.
        /// </summary>
        /// <param name="dir">The application bin folder.</param>
        /// <returns>The list of ConstructorInfos to instantiate the HttpApplications.</returns>
        public static List<ConstructorInfo> GetHttpApplicationConstructors(System.IO.DirectoryInfo dir)
        {
            string path = dir.FullName;

            // The folder scan runs inside this lock. Concurrent callers for the same path wait,
            // and the scan runs only once per path.
            lock (_httpApplications)
            {
                if (!_httpApplications.ContainsKey(path))
                {
                    // Results are never removed or refreshed, so libraries added to the folder
                    // after the first call for this path are not seen.
                    Pair<List<ConstructorInfo>, List<Type>> p = ExtractHttpApplication(dir);
                    _httpApplications.Add(path, p);
                    return p.FirstItem;
                }
                else
                {
                    return _httpApplications[path].FirstItem;
                }
            }
        }

        #endregion

        #endregion

        #region Private Members

        /// <summary>
        /// Gets the reflection buffer item of a type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The reflection buffer item.</returns>
        private static ReflectionBufferItem GetBufferItem(Type type)
        {
            // Both dictionaries are written only under this lock, so a name is registered only
            // together with its type entry.
            lock (_bufferByType)
            {
                if (!_bufferByType.ContainsKey(type))
                {
                    // The item reflects over every member in its constructor. The first request
                    // for a type pays the whole cost while holding the lock, and other types wait.
                    ReflectionBufferItem item = new ReflectionBufferItem(type);

                    _bufferByType.Add(type, item);
                    // Two distinct types with the same FullName, such as types loaded from
                    // different assemblies, keep the name entry of the first one registered.
                    if (!_bufferByName.ContainsKey(type.FullName))
                    {
                        _bufferByName.Add(type.FullName, item);
                    }

                    return item;
                }
                else
                {
                    return _bufferByType[type];
                }
            }
        }

        /// <summary>
        /// Extracts the http application constructors and types.
        /// </summary>
        /// <param name="dir">The bin directory.</param>
        /// <returns>The pair of constructors and types.</returns>
        private static Pair<List<ConstructorInfo>, List<Type>> ExtractHttpApplication(System.IO.DirectoryInfo dir)
        {
            List<ConstructorInfo> constructors = new List<ConstructorInfo>();
            List<Type> types = new List<Type>();
            Type httpApplicationType = typeof(System.Web.HttpApplication);

            // The pattern only matches files directly in this folder; subfolders are not searched.
            foreach (System.IO.FileInfo f in dir.GetFiles("*.dll"))
            {
                // Hardcoded fast came from http://msdn.microsoft.com/en-us/library/y3593cdd.aspx
                if (f.Name == "System.Web.dll")
                {
                    // The name comparison is exact and case-sensitive.
                    continue;
                }

                // LoadFrom throws BadImageFormatException for a file that is not a managed
                // assembly; such a file is skipped.
                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(f.FullName);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                Type[] assemblyTypes = AssemblyHelper.SafeGetTypes(assembly);
                foreach (Type t in assemblyTypes)
                {
                    // IsSubclassOf matches indirect subclasses too, but never HttpApplication
                    // itself.
                    if (t.IsSubclassOf(httpApplicationType))
                    {
                        // This is null when the type has no public parameterless constructor, and
                        // the null is still added to the list.
                        ConstructorInfo cInfo = t.GetConstructor(new Type[]{});
                        constructors.Add(cInfo);
                        types.Add(t);
                        // Only the first matching type in each assembly is taken; other
                        // HttpApplication subclasses in the same library are ignored.
                        break;
                    }
                }
            }

            return new Pair<List<ConstructorInfo>, List<Type>>(constructors, types);
        }

        #endregion
    }

    /// <summary>
    /// The internal reflection buffer item.
    /// This allows to store in a way that can be lazyly upgradable every element of reflection that could be requested.
    /// </summary>
    internal class ReflectionBufferItem
    {
        private Type _type;

        private ConstructorInfo _cInfo;
        private Dictionary<string, FieldInfo> _fields;
        private FieldInfo[] _fieldsAsArray;
        private Dictionary<string, PropertyInfo> _properties;
        private PropertyInfo[] _propertiesAsArray;
        private Dictionary<string, MethodInfo> _methods;
        private MethodInfo[] _methodsAsArray;
        private Dictionary<string, MemberInfo> _members;
        private MemberInfo[] _membersAsArray;

        /// <summary>
        /// Static with Instance and Public with NonPublic return public and protected inherited
        /// members, but not private members of base types or inherited statics. IgnoreCase affects
        /// only name-based reflection calls. Lookups here go through dictionaries with the default
        /// comparer, so they stay case-sensitive.
        /// </summary>
        private const BindingFlags BINDING_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase | BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Instance | BindingFlags.GetField;

        /// <summary>
        /// Every lookup is filled here and never changed afterwards, so the Get methods only read
        /// and take no lock.
        /// </summary>
        internal ReflectionBufferItem(Type type)
        {
            _type = type;

            InitializeConstructor(type);
            InitializeFields(type);
            InitializeProperties(type);
            InitializeMethods(type);
            InitializeMembers(type);
        }

        internal object GetInstance()
        {
            if (_cInfo != null)
            {
                // An exception thrown by the constructor itself arrives wrapped in
                // TargetInvocationException.
                return _cInfo.Invoke(new object[]{});
            }
            else
            {
                return ReflectionHelper.CreateInstance(_type);
            }
        }

        internal FieldInfo GetFieldInfo(string name)
        {
            // An unknown name gives null rather than an exception. A null name makes ContainsKey
            // throw ArgumentNullException.
            if (_fields.ContainsKey(name))
            {
                return _fields[name];
            }
            else
            {
                return null;
            }
        }

        internal FieldInfo[] GetFieldInfos()
        {
            // This returns the cached array itself. A caller that changes an element changes what
            // every later caller for this type gets.
            return _fieldsAsArray;
        }

        internal PropertyInfo GetPropertyInfo(string name)
        {
            if (_properties.ContainsKey(name))
            {
                return _properties[name];
            }
            else
            {
                return null;
            }
        }

        internal PropertyInfo[] GetPropertyInfos()
        {
            return _propertiesAsArray;
        }

        internal MethodInfo GetMethodInfo(string name)
        {
            if (_methods.ContainsKey(name))
            {
                return _methods[name];
            }
            else
            {
                return null;
            }
        }

        internal MethodInfo[] GetMethodInfos()
        {
            return _methodsAsArray;
        }

        internal MemberInfo GetMember(string name)
        {
            if (_members.ContainsKey(name))
            {
                return _members[name];
            }
            else
            {
                return null;
            }
        }

        internal MemberInfo[] GetMembers()
        {
            return _membersAsArray;
        }

        private void InitializeConstructor(Type type)
        {
            ConstructorInfo cInfo = type.GetConstructor(new Type[]{}); // Do not store contructor info for now
        }

        private void InitializeFields(Type type)
        {
            Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
            List<FieldInfo> fieldsAsArray = new List<FieldInfo>();

            FieldInfo[] allFields = type.GetFields(BINDING_FLAGS);
            foreach (FieldInfo f in allFields)
            {
                // A derived field that hides a base field has the same name. Only the first one
                // returned by reflection is kept, in both the dictionary and the array.
                if (!fields.ContainsKey(f.Name))
                {
                    fields.Add(f.Name, f);
                    fieldsAsArray.Add(f);
                }
            }

            _fields = fields;
            _fieldsAsArray = fieldsAsArray.ToArray();
        }

        private void InitializeProperties(Type type)
        {
            Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>();
            List<PropertyInfo> propertiesAsArray = new List<PropertyInfo>();

            PropertyInfo[] allProperties = type.GetProperties(BINDING_FLAGS);
            foreach (PropertyInfo p in allProperties)
            {
                // Indexers share the name "Item", so only one indexer per type is kept.
                if (!properties.ContainsKey(p.Name))
                {
                    properties.Add(p.Name, p);
                    propertiesAsArray.Add(p);
                }
            }

            _properties = properties;
            _propertiesAsArray = propertiesAsArray.ToArray();
        }

        private void InitializeMethods(Type type)
        {
            Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
            List<MethodInfo> methodsAsArray = new List<MethodInfo>();

            MethodInfo[] allMethods = type.GetMethods(BINDING_FLAGS);
            
            foreach (MethodInfo m in allMethods)
            {
                // Overloads share a name, and reflection does not guarantee member order.
                // GetMethodInfo may therefore return any one overload, and the other overloads are
                // absent from the array.
                if (!methods.ContainsKey(m.Name))
                {
                    methods.Add(m.Name, m);
                    methodsAsArray.Add(m);
                }
            }

            _methods = methods;
            _methodsAsArray = methodsAsArray.ToArray();
        }

        private void InitializeMembers(Type type)
        {
            Dictionary<string, MemberInfo> members = new Dictionary<string, MemberInfo>();
            List<MemberInfo> membersAsArray = new List<MemberInfo>();

            MemberInfo[] allMembers = type.GetMembers(BINDING_FLAGS);

            foreach (MemberInfo m in allMembers)
            {
                // Constructors all appear as ".ctor", and a nested type can share a name with
                // other members. Each name keeps only its first entry.
                if (!members.ContainsKey(m.Name))
                {
                    members.Add(m.Name, m);
                    membersAsArray.Add(m);
                }
            }

            _members = members;
            _membersAsArray = membersAsArray.ToArray();
        }
    }
}
