/*
 * Extends a resource entry with an optional Money descriptor built from two attributes; the
 * descriptor is null when either attribute is missing.
 */
using System;
internal sealed class PairedValueNode : ResourceEntry
{
	private Money descriptor;

	internal PairedValueNode(PackageInfo session, IValueBag data)
		: base(session, data)
	{
	}

	public Money Descriptor()
	{
		return descriptor;
	}

	private void SetDescriptor(Money value)
	{
		descriptor = value;
	}

	/// <summary>
	/// Uses the same two-key test as ReadData, but also returns false for a null bag.
	/// </summary>
	internal static bool HasRequiredAttributes(IValueBag data)
	{
		if (data == null)
		{
			return false;
		}
		return data.Contains(StringTable2.Get(-582809440)) && data.Contains(StringTable2.Get(-582809413));
	}

	internal override void ReadData(IValueBag data)
	{
		base.ReadData(data);
		if (data.Contains(StringTable2.Get(-582809440)) && data.Contains(StringTable2.Get(-582809413)))
		{
			SetDescriptor(new Money(data.Get(StringTable2.Get(-582809440)).AsString(), data.Get(StringTable2.Get(-582809413)).AsString()));
		}
		else
		{
			SetDescriptor(null);
		}
	}
}
