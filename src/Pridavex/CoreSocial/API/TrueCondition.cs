/*
 * A lazily created single identity whose IsSatisfied is always true; AccessRuleCollection uses it
 * as the key for literal users. WriteTo and ReadFrom both throw InvalidOperationException.
 */
using System;

internal sealed class TrueCondition : NamedObject, IIdentity
{
	private static TrueCondition instance;

	private TrueCondition() : base(StringTable2.Get(-582779134))
	{
	}

	public static IIdentity GetInstance()
	{
        if (TrueCondition.instance == null)
		{
            TrueCondition.instance = new TrueCondition();
		}
        return TrueCondition.instance;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public bool IsSatisfied()
	{
		return true;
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
