/*
 * Wraps a value bag as a named entry with a kind and throws FormatException during construction
 * unless a non-empty name is set. It writes its id, name and kind to a command session as named
 * parameters. The base receives the string stored in the bag under the same key that is later used
 * to bind GetId().
 */
using System;

internal sealed class TypedEntry : NamedObject {
	private string _name;
	private Credentials _kind;

	internal TypedEntry(IValueBag bag, string name, Credentials kind) : base(bag.GetValue(StringTable2.GetString(-582778991), (string)null).GetValue(), bag) {
		_kind = kind;
		if (!string.IsNullOrEmpty(name)) {
			_name = name;
		}
		if (string.IsNullOrEmpty(_name)) {
			throw new FormatException(StringTable2.GetString(-582778977));
		}
	}

	internal TypedEntry(IValueBag bag) : base(bag.GetValue(StringTable2.GetString(-582778991), (string)null).GetValue(), bag) {
		// This constructor assigns no name itself, so it succeeds only when _name is already
		// non-empty by the time the check runs.
		if (string.IsNullOrEmpty(_name)) {
			throw new FormatException(StringTable2.GetString(-582778977));
		}
	}

	public string Name() {
		return _name;
	}

	public Credentials Kind() {
		return _kind;
	}

	/// <summary>
	/// Tests the base id, not _name.
	/// </summary>
	public bool HasName2() {
		return !string.IsNullOrEmpty(GetId());
	}

	internal override void Serialize(IValueBag bag) {
		if (bag == null) {
			throw new ArgumentNullException(StringTable2.GetString(-582809266));
		}
		_name = bag.GetValue(StringTable2.GetString(-582798939), (string)null).GetValue();
		_kind = (Credentials)bag.GetValue(StringTable2.GetString(-582779068), 0).GetValue();
	}

	internal override void Serialize(ICommandSession session) {
		using (((IParameterBinder)session).Bind()) {
			((IKeyedBinder)session).BindNamed(StringTable2.GetString(-582778991), GetId());
			((IKeyedBinder)session).BindNamed(StringTable2.GetString(-582798939), Name());
			((IKeyedBinder)session).BindNamed(StringTable2.GetString(-582779068), (int)Kind());
		}
	}

	internal override void Write(ICommandSession session) {
		Serialize(session);
	}

	/// <summary>
	/// The name is always the prefix, and which suffix follows depends only on whether the id is
	/// non-empty.
	/// </summary>
	public override string ToString() {
		if (HasName2()) {
			return Name() + StringTable2.GetString(-582779045);
		}
		return Name() + StringTable2.GetString(-582779095);
	}
}
