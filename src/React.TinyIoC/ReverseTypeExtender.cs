using System;
using System.Reflection;

namespace React.TinyIoC
{
	/// <summary>
	/// Extension methods that read Type properties through TypeInfo,
	/// to identify whether a Type is a class, value type, abstract class or interface.
	/// </summary>
	internal static class ReverseTypeExtender
	{
		/// <summary>
		/// Each helper forwards to the TypeInfo member of the same name, so callers can use method
		/// syntax in place of the Type properties.
		/// </summary>
		public static bool IsClass(this Type type) { return type.GetTypeInfo().IsClass; }
		public static bool IsAbstract(this Type type) { return type.GetTypeInfo().IsAbstract; }
		public static bool IsInterface(this Type type) { return type.GetTypeInfo().IsInterface; }
		public static bool IsPrimitive(this Type type) { return type.GetTypeInfo().IsPrimitive; }
		public static bool IsValueType(this Type type) { return type.GetTypeInfo().IsValueType; }
		public static bool IsGenericType(this Type type) { return type.GetTypeInfo().IsGenericType; }
		/// <summary>
		/// Unlike its neighbours, this reads Type.IsGenericParameter directly rather than going
		/// through TypeInfo.
		/// </summary>
		public static bool IsGenericParameter(this Type type) { return type.IsGenericParameter; }
		public static bool IsGenericTypeDefinition(this Type type) { return type.GetTypeInfo().IsGenericTypeDefinition; }
		/// <summary>
		/// Returns null for System.Object and for interface types.
		/// </summary>
		public static Type BaseType(this Type type) { return type.GetTypeInfo().BaseType; }
		public static Assembly Assembly(this Type type) { return type.GetTypeInfo().Assembly; }
	}
}
