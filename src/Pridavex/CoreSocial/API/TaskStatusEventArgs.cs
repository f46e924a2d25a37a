/*
 * Event data over a required record node that reads its status and message afresh on each call.
 * IsFinished covers the three finished states and IsPending covers ready, executing and
 * cancelling; any other status makes both return false.
 */
using System;

internal class TaskStatusEventArgs : EventArgs
{
	private IRecordNode state;

	public TaskStatusEventArgs(IRecordNode state)
	{
		if (state == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582800492));
		}
		SetState(state);
	}

	public IRecordNode GetState()
	{
		return state;
	}

	private void SetState(IRecordNode value)
	{
		state = value;
	}

	public JobState GetStatus()
	{
		return GetState().GetStatus();
	}

	public string GetMessage()
	{
		return GetState().GetMessage();
	}

	public bool IsFinished()
	{
		return GetState().GetStatus() == JobState.FinishedWithSuccess || GetState().GetStatus() == JobState.FinishedWithFailure || GetState().GetStatus() == JobState.FinishedWithCancel;
	}

	public bool IsPending()
	{
		return GetState().GetStatus() == JobState.Ready || GetState().GetStatus() == JobState.Executing || GetState().GetStatus() == JobState.Cancelling;
	}
}
