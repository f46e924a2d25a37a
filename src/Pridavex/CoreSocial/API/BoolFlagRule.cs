/*
 * Holds one boolean, set in the constructor under a fixed name from StringTable2, and DisplayName
 * returns that same name. The rule cannot be serialized: WriteTo and ReadFrom both throw
 * InvalidOperationException.
 */
using System;

internal sealed class BoolFlagRule : NamedObject, IDescribable
{
	private bool value;

    internal BoolFlagRule(bool value) : base(StringTable2.Get(-582805642))
	{
		SetValue(value);
	}

    [System.Runtime.CompilerServices.SpecialName]
	public string DisplayName()
	{
		return base.GetName();
	}

    [System.Runtime.CompilerServices.SpecialName]
	public bool GetValue()
	{
		return value;
	}

	private void SetValue(bool newValue)
	{
		value = newValue;
	}

	internal override void WriteTo(ICommandSession session)
	{
        throw new InvalidOperationException(StringTable2.Get(-582788020));
	}

	internal override void ReadFrom(IValueBag values)
	{
        throw new InvalidOperationException(StringTable2.Get(-582788020));
	}
}
