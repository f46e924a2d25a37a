/*
 * Submits money amounts as CacheEntry records through ResultTask jobs and reports success through
 * one of four events. SubmitValue builds a new entry from the current request context and hands it
 * to Submit, which raises the value-changed event on success. SetValueSet, ApplyValueSet and the
 * segment overload of SetValueSet validate an existing entry, derive a new one and pass it to
 * SubmitTracked. That raises the reset, clamped or scaled event on success and, on cancel or
 * failure, removes linked verified entries from the sync service.
 */
using System;

internal sealed class RecordOperations : ControllerBase, INotifier, IValueConverter, INumericNotifier
{
	private EventHandler<ContextArgs<INumericNotifier>> valueChanged;
	private EventHandler<ContextArgs<INumericNotifier>> valueReset;
	private EventHandler<ContextArgs<INumericNotifier>> valueClamped;
	private EventHandler<ContextArgs<INumericNotifier>> valueScaled;

	private CacheEntry valueSet;

	public RecordOperations(WelmeVanPlatform platform)
		: base(platform)
	{
	}

	public void AddValueChangedHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueChanged += handler;
	}

	public void RemoveValueChangedHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueChanged -= handler;
	}

	public void AddValueResetHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueReset += handler;
	}

	public void RemoveValueResetHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueReset -= handler;
	}

	public void AddValueClampedHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueClamped += handler;
	}

	public void RemoveValueClampedHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueClamped -= handler;
	}

	public void AddValueScaledHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueScaled += handler;
	}

	public void RemoveValueScaledHandler(EventHandler<ContextArgs<INumericNotifier>> handler)
	{
		this.valueScaled -= handler;
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		if (request != null)
		{
			ResultTask task = (ResultTask)request;
			// The task's output is preferred, and its input is used only when no output exists;
			// the boolean tells ResolveAmount which of the two was stored.
			StoreValueSet(task.GetOutput() ?? task.GetInput());
			base.Cancel().ResolveAmount(this.GetValueSet(), task.GetOutput() != null);
		}
		else
		{
			// A null request clears the stored entry, so GetValueSet returns null.
			StoreValueSet((CacheEntry)null);
		}
	}

	public Money[] Currencies()
	{
		return base.Cancel().GetCurrencies();
	}

	public string Label()
	{
		return base.Cancel().GetCurrencyName();
	}

	public Money ConvertToMeasurement(double dValue)
	{
		return base.Cancel().ResolveAmount(dValue);
	}

	public CacheEntry GetValueSet()
	{
		return this.valueSet;
	}

	private void StoreValueSet(CacheEntry valueSet)
	{
		this.valueSet = valueSet;
	}

	/// <summary>
	/// Every SetValue and SetValueRange overload funnels into SubmitValue, passing 0 for start and
	/// count when no range is given and null for a missing segment or data.
	/// </summary>
	public void SetValue(Money amount)
	{
		this.SubmitValue(amount, null, null, 0u, 0u, null);
	}

	public void SetValue(Money amount, UserModel user)
	{
		this.SubmitValue(amount, user, null, 0u, 0u, null);
	}

	public void SetValueRange(Money amount, UserModel user, uint uiValue, uint uiValue2)
	{
		this.SubmitValue(amount, user, null, uiValue, uiValue2, null);
	}

	public void SetValue(Money amount, UserModel user, MediaSegment segment)
	{
		this.SubmitValue(amount, user, segment, 0u, 0u, null);
	}

	public void SetValueRange(Money amount, UserModel user, uint uiValue, uint uiValue2, StructuredData data)
	{
		this.SubmitValue(amount, user, null, uiValue, uiValue2, data);
	}

	public void SetValue(Money amount, UserModel user, MediaSegment segment, StructuredData data)
	{
		this.SubmitValue(amount, user, segment, 0u, 0u, data);
	}

	private void SubmitValue(Money amount, UserModel user, MediaSegment segment, uint uiValue, uint uiValue2, StructuredData data)
	{
		if (amount == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582808792));
		}

		// A request context that is missing or has no name stops the submission before any range
		// check.
		if (base.Cancel().GetRequestContext() == null || !base.Cancel().GetRequestContext().HasName())
		{
			throw new InvalidOperationException(StringTable2.Get(-582784395));
		}

		// The start and count pair is checked even when a segment is supplied, although the
		// segment's values replace them in the entry.
		RangeChecker.CheckUIntRangePair(uiValue, uiValue2);

		// A segment overrides the explicit range: with segment start 4 and item count 10, the
		// entry gets 4 and 10 whatever uiValue and uiValue2 were. The current session user and the
		// target user are stored separately.
		this.Submit(new CacheEntry(null, base.Cancel().GetRequestContext(), segment != null ? segment.StartIndex() : uiValue, segment != null ? segment.ItemCount() : uiValue2, base.Cancel().GetSession().GetCurrentUser(), user, amount, segment, data));
	}

	private void Submit(CacheEntry valueSet)
	{
		if (valueSet == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582805658));
		}
		// An entry with neither a primary nor a secondary part is rejected; the same check appears
		// in every public entry point and in SubmitTracked.
		if (valueSet.Primary() == null && valueSet.Secondary() == null)
		{
			throw new ArgumentException(StringTable2.Get(-582784456));
		}

		ResultTask task = new ResultTask(base.Cancel().GetRequestContext(), valueSet, base.Cancel().GetConnection());
		// Only success is observed here; unlike SubmitTracked, no state-change handler is
		// attached, so a failed plain submission triggers no sync cleanup.
		task.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(this.OnValueChanged));

		this.CancelOperation(task);
	}

	private void OnValueChanged(object objSender, TaskStatusEventArgs args)
	{
		this.Raise<INumericNotifier>(this.valueChanged);
	}

	public void SetValueSet(CacheEntry valueSet)
	{
		if (valueSet == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582805658));
		}
		if (valueSet.Primary() == null && valueSet.Secondary() == null)
		{
			throw new ArgumentException(StringTable2.Get(-582784456));
		}
		// Only named entries that the current user may replace can be re-derived.
		if (!valueSet.HasName())
		{
			throw new ArgumentException(StringTable2.Get(-582784496));
		}
		if (!valueSet.IsReplaceable(base.Cancel().GetSession().GetCurrentUser()))
		{
			throw new ArgumentException(StringTable2.Get(-582784556));
		}

		// DeriveSecondary with true feeds the reset path; ApplyValueSet repeats the same checks
		// but passes false and raises the clamped event instead.
		this.SubmitTracked(valueSet.DeriveSecondary(base.Cancel().GetSession().GetCurrentUser(), true), new EventHandler<TaskStatusEventArgs>(this.OnValueReset));
	}

	private void OnValueReset(object objSender, TaskStatusEventArgs args)
	{
		this.Raise<INumericNotifier>(this.valueReset);
	}

	public void ApplyValueSet(CacheEntry valueSet)
	{
		if (valueSet == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582805658));
		}
		if (valueSet.Primary() == null && valueSet.Secondary() == null)
		{
			throw new ArgumentException(StringTable2.Get(-582784456));
		}
		if (!valueSet.HasName())
		{
			throw new ArgumentException(StringTable2.Get(-582784496));
		}
		if (!valueSet.IsReplaceable(base.Cancel().GetSession().GetCurrentUser()))
		{
			throw new ArgumentException(StringTable2.Get(-582784556));
		}

		this.SubmitTracked(valueSet.DeriveSecondary(base.Cancel().GetSession().GetCurrentUser(), false), new EventHandler<TaskStatusEventArgs>(this.OnValueClamped));
	}

	private void OnValueClamped(object objSender, TaskStatusEventArgs args)
	{
		this.Raise<INumericNotifier>(this.valueClamped);
	}

	public void SetValueSet(CacheEntry valueSet, MediaSegment segment)
	{
		if (valueSet == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582805658));
		}
		if (valueSet.Primary() == null && valueSet.Secondary() == null)
		{
			throw new ArgumentException(StringTable2.Get(-582784456));
		}
		if (segment == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582805689));
		}
		if (!segment.Track().GetIsVerified())
		{
			throw new ArgumentException(StringTable2.Get(-582784635));
		}
		// uint.MaxValue in PrimaryRevision matches any segment: revision 7 with start 7 passes,
		// and uint.MaxValue with start 7 passes, but revision 3 with start 7 throws
		// ArgumentOutOfRangeException.
		if (valueSet.PrimaryRevision() != segment.StartIndex() && valueSet.PrimaryRevision() != uint.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringTable2.Get(-582805689), StringTable2.Get(-582807709));
		}
		// A verified side that already has a link is rejected, for the primary and the secondary
		// separately.
		if (valueSet.Primary() != null && valueSet.Primary().GetIsVerified() && valueSet.PrimaryLink() != null)
		{
			throw new ArgumentException(StringTable2.Get(-582784649));
		}
		if (valueSet.Secondary() != null && valueSet.Secondary().GetIsVerified() && valueSet.SecondaryLink() != null)
		{
			throw new ArgumentException(StringTable2.Get(-582784683));
		}
		// An unverified primary is accepted only when the entry state is NEVER, ONLY_WHEN_FEATURED
		// or ALWAYS.
		if (valueSet.Primary() != null && !valueSet.Primary().GetIsVerified() && valueSet.State() != EntryState.NEVER && valueSet.State() != EntryState.ONLY_WHEN_FEATURED && valueSet.State() != EntryState.ALWAYS)
		{
			throw new ArgumentException(StringTable2.Get(-582784712));
		}

		this.SubmitTracked(valueSet.DeriveLinked(base.Cancel().GetSession().GetCurrentUser(), segment), new EventHandler<TaskStatusEventArgs>(this.OnValueScaled));
	}

	private void OnValueScaled(object objSender, TaskStatusEventArgs args)
	{
		this.Raise<INumericNotifier>(this.valueScaled);
	}

	private void SubmitTracked(CacheEntry valueSet, EventHandler<TaskStatusEventArgs> handler)
	{
		if (valueSet == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582805658));
		}
		if (valueSet.Primary() == null && valueSet.Secondary() == null)
		{
			throw new ArgumentException(StringTable2.Get(-582784456));
		}

		ResultTask task = new ResultTask(base.Cancel().GetRequestContext(), valueSet, base.Cancel().GetConnection());
		// The state handler is attached to every tracked task, and the success handler only when
		// one is given.
		task.StateChanged += new EventHandler<TaskStatusEventArgs>(this.OnStateChanged);
		if (handler != null)
		{
			task.AddSucceededHandler(handler);
		}

		this.CancelOperation(task);
	}

	private void OnStateChanged(object objSender, TaskStatusEventArgs args)
	{
		if (args.IsFinished())
		{
			// Detaches once the task finishes, so later state changes of the same task no longer
			// reach it; a new delegate instance removes the old one because delegates compare by
			// target and method.
			args.GetState().StateChanged -= new EventHandler<TaskStatusEventArgs>(this.OnStateChanged);
			// Cleanup follows only a cancelled or failed task; a successful one leaves the sync
			// service untouched.
			if (args.GetStatus() == JobState.FinishedWithCancel || args.GetStatus() == JobState.FinishedWithFailure)
			{
				ResultTask task = args.GetState() as ResultTask;
				CacheEntry entry = task != null ? task.GetInput() : null;

				// The input is removed only when it is named and has a verified, linked primary
				// or, failing that, a verified, linked secondary; either match leads to the same
				// single Remove call.
				if (entry != null && entry.HasName())
				{
					if (entry.Primary() != null && entry.Primary().GetIsVerified() && entry.PrimaryLink() != null)
					{
						base.Cancel().GetSyncService().Remove(entry);
					}
					else if (entry.Secondary() != null && entry.Secondary().GetIsVerified() && entry.SecondaryLink() != null)
					{
						base.Cancel().GetSyncService().Remove(entry);
					}
				}
			}
		}
	}

}
