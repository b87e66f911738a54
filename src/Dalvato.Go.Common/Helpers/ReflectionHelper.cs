using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvato.Go.Common.Exceptions;

namespace Dalvato.Go.Common.Helpers {
    /// <summary>
    /// Provides functions to easily work with Reflection.
    /// </summary>
    public static class ReflectionHelper {
        /// <summary>
        /// Returns the specifed type plus its ancestors from the inheritance chain (specified type included, <see cref="object"/> excluded).
        /// </summary>
        /// <param name="type">Initial type to consider.</param>
        /// <returns>The specified type followed by its ancestors; it can have no ancestors.</returns>
        public static List<Type> Ancestors(Type type) {
            var result = new List<Type>();
            Type current = type;
            // Walks BaseType up to, but not including, object; interfaces are not listed. A null
            // type gives an empty list, and an interface gives just itself.
            while (current != null) {
                if (current != typeof (object)) {
                    result.Add(current);
                    current = current.BaseType;
                } else
                    current = null;
            }
            return result;
        }

        /// <summary>
        /// Creates an instance of the specified type, firing the parameter less constructor.
        /// </summary>
        /// <param name="type">A type with an accessible parameter less constructor..</param>
        /// <returns>An instance of <paramref name="type"/>.</returns>
        public static object CreateInstance(Type type) {
            // Non-public constructors are included, so a private parameterless constructor is used
            // too. Static constructors are excluded by the Instance flag.
            foreach (var constructorInfo in type.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)) {
                if (constructorInfo.GetParameters().Length == 0)
                    return constructorInfo.Invoke(null);
            }
            throw new ArgumentException($"Cannot create instance of {type}: it hasn't any parameterless constructor.", nameof(type));
        }

        /// <summary>
        /// Returns the specified kind of attribute at the description of the specified member, or null if none is found.
        /// </summary>
        /// <example>
        /// ReflectionHelper.GetAttribute&lt;MyAttribute>(member); // null if member doesn't have the MyAttribute attribute.
        /// </example>
        /// <typeparam name="A">The type of attribute to search in the specified member description</typeparam>
        /// <param name="member">A class member, such as a constructor, a field, a property, etc.</param>
        /// <returns>If the member has a first-level attribute of the specified type, it is returned (boxed in the generic type), otherwise null.</returns>
        public static A GetAttribute<A>(MemberInfo member) where A : Attribute {
            // Since inherit is false, only attributes declared directly on the member count. A
            // subclass of A also matches, and the first one found is returned.
            foreach (var attr in member.GetCustomAttributes(false)) {
                if (attr is A)
                    return (A) attr;
            }

            return null;
        }

        /// <summary>
        /// Returns the specified kind of attribute at the description of the specified type, or null if none is found.
        /// </summary>
        /// <example>
        /// ReflectionHelper.GetAttribute&lt;MyAttribute>(type); // null if type doesn't have the MyAttribute attribute.
        /// </example>
        /// <typeparam name="A">The type of attribute to search in the specified type description.</typeparam>
        /// <param name="type">A type.</param>
        /// <returns>If the type has a first-level attribute of the specified type, it is returned (boxed in the generic type), otherwise null.</returns>
        public static A GetAttribute<A>(Type type) where A : Attribute {
            // The same rule as for members applies: no inherited attributes, and the first match
            // of A or a subclass wins.
            foreach (var attr in type.GetCustomAttributes(false)) {
                if (attr is A)
                    return (A)attr;
            }

            return null;
        }
    }
}
