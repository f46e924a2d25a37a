/*
 * Attribute placed on a class or struct that controls how the serializer reflects over that type's
 * members. It decides whether fields and properties with no BindingAttribute are still written,
 * and whether static members are reflected as well as instance ones.
 */
using System;
using System.Reflection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
internal sealed class BindingOptions : Attribute
{
	#region Fields

	private bool m_includeNullFields;
	private bool m_includeNullProperties;
	private bool m_instanceMembers;
	private bool m_ordered;

	#endregion Fields

	#region Init

	internal BindingOptions()
	{
		// Instance-only reflection is the default; set InstanceMembers to false to widen the
		// flags.
		this.InstanceMembers = true;
	}

	#endregion Init

	#region Methods

	internal BindingFlags MemberBindingFlags()
	{
		// Instance, Public and NonPublic are always set, so turning InstanceMembers off adds
		// Static and yields instance and static members together rather than static ones alone.
		return BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy
			| (this.InstanceMembers ? BindingFlags.Default : BindingFlags.Static);
	}

	#endregion Methods

	#region Properties

	public bool IncludeNullFields
	{
		get
		{
			return this.m_includeNullFields;
		}
		set
		{
			m_includeNullFields = value;
		}
	}

	public bool IncludeNullProperties
	{
		get
		{
			return this.m_includeNullProperties;
		}
		set
		{
			m_includeNullProperties = value;
		}
	}

	public bool InstanceMembers
	{
		get
		{
			return this.m_instanceMembers;
		}
		set
		{
			m_instanceMembers = value;
		}
	}

	public bool Ordered
	{
		get
		{
			return this.m_ordered;
		}
		set
		{
			m_ordered = value;
		}
	}

	#endregion Properties
}
