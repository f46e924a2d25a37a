/*
 * Thin wrappers over System.Reflection lookups. The single-attribute getters return null when the
 * attribute is absent, and follow Attribute.GetCustomAttribute in throwing AmbiguousMatchException
 * when it is applied more than once. The field lookups without binding flags see public fields
 * only.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class ReflectionHelper
{

	public static T GetPropertyAttribute<T>(PropertyInfo property) where T : Attribute
	{
		return (T)GetPropertyAttributeOf(property, typeof(T));
	}

	public static Attribute GetPropertyAttributeOf(PropertyInfo property, Type attributeType)
	{
		return Attribute.GetCustomAttribute(property, attributeType);
	}

	public static T GetTypeAttribute<T>(Type type) where T : Attribute
	{
		return (T)Attribute.GetCustomAttribute(type, typeof(T));
	}

	public static T GetFieldAttribute<T>(FieldInfo field) where T : Attribute
	{
		return (T)Attribute.GetCustomAttribute(field, typeof(T));
	}

	public static IEnumerable<T> GetFieldAttributes<T>(FieldInfo field, bool inherit) where T : Attribute
	{
		return (IEnumerable<T>)field.GetCustomAttributes(typeof(T), inherit);
	}

	public static bool HasGenericType(Type type)
	{
		return type.IsGenericType;
	}

	/// <summary>
	/// Returns the first type argument. A non-generic type has none, so the indexing throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static Type GetGenericArgument(Type type)
	{
		return type.GetGenericArguments()[0];
	}

	public static IEnumerable<FieldInfo> GetAllFields(Type type)
	{
		return type.GetFields();
	}

	public static IEnumerable<FieldInfo> GetFieldsWithFlags(Type type, BindingFlags flags)
	{
		return type.GetFields(flags);
	}

	public static IEnumerable<PropertyInfo> GetPropertiesWithFlags(Type type, BindingFlags flags)
	{
		return type.GetProperties(flags);
	}

	/// <summary>
	/// Returns null when no public field has that name.
	/// </summary>
	public static FieldInfo GetFieldByName(Type type, string name)
	{
		return type.GetField(name);
	}
}
