/// <summary>
/// Holds a name together with the Scope that owns it and two integers, an order and an index. The
/// constructor sets all four through private setters, and no other shown code changes them
/// afterwards.
/// </summary>
internal sealed class JsonToken
{
	#region Fields

	private string m_name;
	private Scope m_owner;
	private int m_order;
	private int m_index;

	#endregion Fields

	#region Init

	public JsonToken(string name, Scope owner, int order, int index)
	{
		this.SetName(name);
		this.SetOwner(owner);
		this.SetOrder(order);
		this.SetIndex(index);
	}

	#endregion Init

	#region Properties

	public string Name()
	{
		return this.m_name;
	}

	private void SetName(string value)
	{
		m_name = value;
	}

	public Scope Owner()
	{
		return this.m_owner;
	}

	private void SetOwner(Scope value)
	{
		m_owner = value;
	}

	public int Order()
	{
		return this.m_order;
	}

	private void SetOrder(int value)
	{
		m_order = value;
	}

	public int Index()
	{
		return this.m_index;
	}

	private void SetIndex(int value)
	{
		m_index = value;
	}

	#endregion Properties
}
