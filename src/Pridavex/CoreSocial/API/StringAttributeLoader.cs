/*
 * Extracts one optional string attribute from a response's data.
 */
using System;
internal sealed class StringAttributeLoader : ResponseMessage
{
	private string text;

	public StringAttributeLoader(IValueBag data)
		: base(data)
	{
	}

	public string Text()
	{
		return text;
	}

	private void SetText(string value)
	{
		text = value;
	}

	protected override void LoadFromNode(IValueBag data)
	{
		// Reads Data(), not the data argument; Text becomes null when the attribute is absent.
		if (Data() != null && Data().Contains(StringTable2.Get(-582803437)))
		{
			SetText(Data().Get(StringTable2.Get(-582803437)).AsString());
		}
		else
		{
			SetText(null);
		}
	}
}
