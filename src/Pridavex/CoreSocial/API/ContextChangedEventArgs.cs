/*
 * Event data that pairs a required session with a required refreshable state, and a null for
 * either throws. IsContextActive asks the session on every call, so it reflects the current state
 * rather than the state when the event was made.
 */
using System;

internal sealed class ContextChangedEventArgs : EventArgs
{
	private readonly Session session;

	private IRefreshable state;

	internal ContextChangedEventArgs(Session session, IRefreshable state)
	{
		if (session == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582808478));
		}
		if (state == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582808468));
		}
		this.session = session;
		SetState(state);
	}

	public bool IsContextActive()
	{
		return session.IsNotifying();
	}

	public IRefreshable GetState()
	{
		return state;
	}

	private void SetState(IRefreshable value)
	{
		state = value;
	}
}
