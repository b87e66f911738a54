/*
 * Caches reflection results for one type: the constructor runs one reflection pass per member kind
 * and stores each result twice, as a name-keyed dictionary for lookups and as an array for
 * enumeration. Lookups by name then read only the dictionaries and return null for unknown names,
 * while the array getters hand back the stored arrays. Each name maps to the first member
 * reflection reported under it, so overloads and same-named members collapse into one entry.
 * GetInstance creates objects of the cached type.
 */
namespace System.Web.Turbo
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Dalvato.Go.Common.Helpers;

    internal class ReflectionBufferItem
    {
        // Attributs
        private const BindingFlags BINDING_FLAGS = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetField;

        private Type _type;
        private ConstructorInfo _cInfo;

        /// <summary>
        /// Keyed with the default string comparer, so name lookups are case-sensitive: a field
        /// declared as Count is not found when asked for count.
        /// </summary>
        private Dictionary<string, FieldInfo> _fields;
        /// <summary>
        /// Holds the same entries as _fields, in the order reflection returned them; both are
        /// filled in one loop and stay in step.
        /// </summary>
        private FieldInfo[] _fieldsAsArray;
        private Dictionary<string, PropertyInfo> _properties;
        private PropertyInfo[] _propertiesAsArray;
        private Dictionary<string, MethodInfo> _methods;
        private MethodInfo[] _methodsAsArray;
        private Dictionary<string, MemberInfo> _members;
        private MemberInfo[] _membersAsArray;

        // Constructeurs
        internal ReflectionBufferItem(Type type)
        {
            this._type = type;

            // Each initializer fills only its own pair of fields, so their order carries no
            // dependency, and every lookup is ready once the constructor returns.
            InitializeConstructor(type);
            InitializeFields(type);
            InitializeProperties(type);
            InitializeMethods(type);
            InitializeMembers(type);
        }

        // Méthodes d'accès internes
        internal object GetInstance()
        {
            if (this._cInfo != null)
            {
                return this._cInfo.Invoke(new object[] { });
            }
            else
            {
                // Builds the object through ReflectionHelper.CreateInstance for the cached type.
                return ReflectionHelper.CreateInstance(this._type);
            }
        }

        internal FieldInfo GetFieldInfo(string name)
        {
            // Unknown names give null rather than an exception; a null name makes ContainsKey
            // throw ArgumentNullException.
            if (this._fields.ContainsKey(name))
            {
                return this._fields[name];
            }
            else
            {
                return null;
            }
        }

        internal FieldInfo[] GetFieldInfos()
        {
            // Returns the stored array itself, not a copy, so writing into it changes what every
            // later caller sees.
            return this._fieldsAsArray;
        }

        internal PropertyInfo GetPropertyInfo(string name)
        {
            if (this._properties.ContainsKey(name))
            {
                return this._properties[name];
            }
            else
            {
                return null;
            }
        }

        internal PropertyInfo[] GetPropertyInfos()
        {
            return this._propertiesAsArray;
        }

        internal MethodInfo GetMethodInfo(string name)
        {
            // Only one overload per name is stored: with Parse(string) and Parse(string, int) both
            // declared, this returns whichever one GetMethods listed first.
            if (this._methods.ContainsKey(name))
            {
                return this._methods[name];
            }
            else
            {
                return null;
            }
        }

        internal MethodInfo[] GetMethodInfos()
        {
            return this._methodsAsArray;
        }

        internal MemberInfo GetMember(string name)
        {
            // Constructors appear under the name .ctor, so all instance constructors of the type
            // share that single entry.
            if (this._members.ContainsKey(name))
            {
                return this._members[name];
            }
            else
            {
                return null;
            }
        }

        internal MemberInfo[] GetMembers()
        {
            return this._membersAsArray;
        }

        // Méthodes d'initialisation privées
        private void InitializeConstructor(Type type)
        {
            // Searches public constructors taking no arguments and yields null when none exists.
            ConstructorInfo cInfo = type.GetConstructor(new Type[] { });
        }

        private void InitializeFields(Type type)
        {
            Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
            List<FieldInfo> fieldList = new List<FieldInfo>();

            // Inherited non-private instance fields are returned too, so a derived field hiding a
            // base field shares its name and only the first one listed is kept.
            foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetField))
            {
                // A repeated name is skipped, keeping the first one seen; dictionary and list are
                // added to together so the array matches the dictionary's values.
                if (!fields.ContainsKey(fieldInfo.Name))
                {
                    fields.Add(fieldInfo.Name, fieldInfo);
                    fieldList.Add(fieldInfo);
                }
            }

            this._fields = fields;
            this._fieldsAsArray = fieldList.ToArray();
        }

        private void InitializeProperties(Type type)
        {
            Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>();
            List<PropertyInfo> propertyList = new List<PropertyInfo>();

            // Indexers carry the default name Item, so a type with several indexers keeps only the
            // first one listed.
            foreach (PropertyInfo propertyInfo in type.GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetField))
            {
                if (!properties.ContainsKey(propertyInfo.Name))
                {
                    properties.Add(propertyInfo.Name, propertyInfo);
                    propertyList.Add(propertyInfo);
                }
            }

            this._properties = properties;
            this._propertiesAsArray = propertyList.ToArray();
        }

        private void InitializeMethods(Type type)
        {
            Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
            List<MethodInfo> methodList = new List<MethodInfo>();

            // Results include property accessors such as get_Name and methods inherited from base
            // types such as ToString.
            foreach (MethodInfo methodInfo in type.GetMethods(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetField))
            {
                if (!methods.ContainsKey(methodInfo.Name))
                {
                    methods.Add(methodInfo.Name, methodInfo);
                    methodList.Add(methodInfo);
                }
            }

            this._methods = methods;
            this._methodsAsArray = methodList.ToArray();
        }

        private void InitializeMembers(Type type)
        {
            Dictionary<string, MemberInfo> members = new Dictionary<string, MemberInfo>();
            List<MemberInfo> memberList = new List<MemberInfo>();

            // Fields, properties, methods, events, nested types and constructors arrive mixed;
            // when two kinds share a name, whichever is listed first wins.
            foreach (MemberInfo memberInfo in type.GetMembers(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetField))
            {
                if (!members.ContainsKey(memberInfo.Name))
                {
                    members.Add(memberInfo.Name, memberInfo);
                    memberList.Add(memberInfo);
                }
            }

            this._members = members;
            this._membersAsArray = memberList.ToArray();
        }
    }
}
