/*
 * Exposes an ICommandSession as an IDataBinder and IParameterBinder by forwarding every write and
 * bind call straight to the session. Open calls CommitTransaction and returns the wrapper for
 * chaining, for example into a using block. Dispose then calls CloseValueScope on the same
 * session. No values are buffered here, so each Write reaches the session immediately and in call
 * order.
 */
using System;
using System.Collections;

internal sealed class ValueListWrapper : IDisposable, IParameterBinder, IDataBinder
{
	private readonly ICommandSession session;

	public ValueListWrapper(ICommandSession session)
	{
		// A null session is refused at construction, so the forwarding members can assume it is
		// set.
		if (session == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582797508));
		}

		this.session = session;
		GC.SuppressFinalize(this);
	}

	internal ValueListWrapper Open()
	{
		this.session.CommitTransaction();
		return this;
	}

	public void Dispose()
	{
		this.session.CloseValueScope();
	}

	/// <summary>
	/// Each Write overload casts the session to IDataBinder on every call; a session without that
	/// interface makes the cast throw InvalidCastException.
	/// </summary>
	public void Write(DBNull dbNullValue)
	{
		((IDataBinder)this.session).Write(dbNullValue);
	}

	public void Write(string strValue)
	{
		((IDataBinder)this.session).Write(strValue);
	}

	public void Write(int iValue)
	{
		((IDataBinder)this.session).Write(iValue);
	}

	public void Write(uint uiValue)
	{
		((IDataBinder)this.session).Write(uiValue);
	}

	public void Write(long lValue)
	{
		((IDataBinder)this.session).Write(lValue);
	}

	public void Write(ulong ulValue)
	{
		((IDataBinder)this.session).Write(ulValue);
	}

	public void Write(float fValue)
	{
		((IDataBinder)this.session).Write(fValue);
	}

	public void Write(double dValue)
	{
		((IDataBinder)this.session).Write(dValue);
	}

	public void Write(decimal decValue)
	{
		((IDataBinder)this.session).Write(decValue);
	}

	public void Write(DateTime dtValue)
	{
		((IDataBinder)this.session).Write(dtValue);
	}

	public void Write(DateTime dtValue, TimeFormat dfdfValue)
	{
		((IDataBinder)this.session).Write(dtValue, dfdfValue);
	}

	public void Write(TimeSpan tsValue)
	{
		((IDataBinder)this.session).Write(tsValue);
	}

	public void Write(bool boolValue)
	{
		((IDataBinder)this.session).Write(boolValue);
	}

	public void Write(Guid guidValue)
	{
		((IDataBinder)this.session).Write(guidValue);
	}

	/// <summary>
	/// The argument-free Write is forwarded as is, and what it writes is left to the session.
	/// </summary>
	public void Write()
	{
		((IDataBinder)this.session).Write();
	}

	public void Write(object objValue)
	{
		((IDataBinder)this.session).Write(objValue);
	}

	public IKeyedBinder BeginGroup()
	{
		// Group and list calls return the session's binders rather than this wrapper, so writes on
		// them bypass this class.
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
