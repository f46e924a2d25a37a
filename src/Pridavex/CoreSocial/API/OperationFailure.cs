/*
 * Event data for a failed operation: it passes false as the second base argument and requires both
 * the record state and the error, throwing on either null. Handled starts false and is the only
 * value that can change after construction, through SetHandled.
 */
using System;

internal sealed class OperationFailure : RunnerStateEventArgs
{
	private IRecordNode state;
	
	private Exception error;
	
	private bool handled;

    public OperationFailure(IListManager manager, IRecordNode state, Exception error) : base(manager, false)
	{
		if (state == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582800492));
		}
		if (error == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582800666));
		}
		SetState(state);
		SetError(error);
	}

	public IRecordNode GetState()
	{
		return state;
	}

	private void SetState(IRecordNode value)
	{
		state = value;
	}

	public Exception GetError()
	{
		return error;
	}

	private void SetError(Exception value)
	{
		error = value;
	}

	public bool IsHandled()
	{
		return handled;
	}

	public void SetHandled(bool value)
	{
		handled = value;
	}
}
