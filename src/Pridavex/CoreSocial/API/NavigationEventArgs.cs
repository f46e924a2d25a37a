/*
 * Holds an event payload of a change notifier, a URI and an optional string tag. All three are set
 * once in the constructor and exposed only through read methods.
 */
using System;

internal sealed class NavigationEventArgs : EventArgs
{
	private IChangeNotifier source;

	private System.Uri target;

	private string tag;

	/// <summary>
	/// Throws ArgumentNullException when either of the first two arguments is null; the tag may be
	/// null.
	/// </summary>
	public NavigationEventArgs(IChangeNotifier requestController, System.Uri theEvent, string theErrorMessage) : base()
	{
		if (requestController == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582779503));
		}

		if (theEvent == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582795636));
		}

		this.SetSource(requestController);
		this.SetTarget(theEvent);
		this.SetTag(theErrorMessage);
	}

	public IChangeNotifier Source()
	{
		return this.source;
	}

	private void SetSource(IChangeNotifier value)
	{
		this.source = value;
	}

	public System.Uri Target()
	{
		return this.target;
	}

	private void SetTarget(System.Uri value)
	{
		this.target = value;
	}

	public string Tag()
	{
		return this.tag;
	}

	private void SetTag(string value)
	{
		this.tag = value;
	}
}
