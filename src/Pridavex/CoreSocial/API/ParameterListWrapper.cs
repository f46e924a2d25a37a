/*
 * Exposes an ICommandSession through the IParameterBinder and IKeyedBinder interfaces by
 * forwarding every binding call to the session itself. Open calls OpenKeyedScope and returns the
 * wrapper, so it can be chained into a using block whose end calls Dispose, which calls
 * BeginTransaction on the same session. The wrapper keeps no state of its own, so values, groups
 * and lists all land directly in the session.
 */
using System;
using System.Collections;

internal sealed class ParameterListWrapper : IDisposable, IParameterBinder, IKeyedBinder
{
	private readonly ICommandSession session;

	public ParameterListWrapper(ICommandSession session)
	{
		// A null session is rejected here so that no forwarding call later fails with a
		// NullReferenceException.
		if (session == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582797508));
		}

		this.session = session;
		GC.SuppressFinalize(this);
	}

	internal ParameterListWrapper Open()
	{
		this.session.OpenKeyedScope();
		return this;
	}

	public void Dispose()
	{
		this.session.BeginTransaction();
	}

	/// <summary>
	/// Each BindNamed and UnbindNamed overload casts the session to IKeyedBinder on every call; a
	/// session that does not implement it makes the cast throw InvalidCastException.
	/// </summary>
	public void BindNamed(string strName, DBNull dbNullValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, dbNullValue);
	}

	public void BindNamed(string strName, string strValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, strValue);
	}

	public void BindNamed(string strName, int iValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, iValue);
	}

	public void BindNamed(string strName, uint uiValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, uiValue);
	}

	public void BindNamed(string strName, long lValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, lValue);
	}

	public void BindNamed(string strName, ulong ulValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, ulValue);
	}

	public void BindNamed(string strName, float fValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, fValue);
	}

	public void BindNamed(string strName, double dValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, dValue);
	}

	public void BindNamed(string strName, decimal decValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, decValue);
	}

	public void BindNamed(string strName, DateTime dtValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, dtValue);
	}

	/// <summary>
	/// Passes the TimeFormat through unchanged, leaving the formatting of the DateTime to the
	/// session.
	/// </summary>
	public void BindNamed(string strName, DateTime dtValue, TimeFormat dfdfValue) 
	{
		((IKeyedBinder)this.session).BindNamed(strName, dtValue, dfdfValue);
	}
	
	public void BindNamed(string strName, TimeSpan tsValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, tsValue);
	}

	public void BindNamed(string strName, bool boolValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, boolValue);
	}

	public void BindNamed(string strName, Guid guidValue)
	{
		((IKeyedBinder)this.session).BindNamed(strName, guidValue);
	}

	public void BindNamed(string strName)
	{
		((IKeyedBinder)this.session).BindNamed(strName);
	}

	public void UnbindNamed(string strName)
	{
		((IKeyedBinder)this.session).UnbindNamed(strName);
	}

	public IKeyedBinder BeginGroup()
	{
		// Returns the session's own binder for the group, not this wrapper, so calls on the result
		// bypass this class.
		return ((IParameterBinder)this.session).BeginGroup();
	}

	public IKeyedBinder BeginNamedGroup(string strName)
	{
		return ((IParameterBinder)this.session).BeginNamedGroup(strName);
	}

	public IDataBinder BeginList()
	{
		return ((IParameterBinder)this.session).BeginList();
	}

	public IDataBinder BeginNamedList(string strName)
	{
		return ((IParameterBinder)this.session).BeginNamedList(strName);
	}

	/// <summary>
	/// The Bind overload is chosen at compile time from the argument's static type, so a dictionary
	/// held in an object variable goes to Bind(object), not Bind(IDictionary).
	/// </summary>
	public void Bind(IEnumerable enValue)
	{
		((IParameterBinder)this.session).Bind(enValue);
	}

	public void Bind(IDictionary @dictionary)
	{
		((IParameterBinder)this.session).Bind(@dictionary);
	}

	public void Bind(IMessageHandler eValue)
	{
		((IParameterBinder)this.session).Bind(eValue);
	}

	public void Bind(object objValue)
	{
		((IParameterBinder)this.session).Bind(objValue);
	}
}
