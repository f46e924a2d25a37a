/*
 * Drives the submit, read, resend and delete operations on ResourceEntry items, plus one HTTP
 * download at a time. Each operation checks its arguments, builds a request, attaches a success
 * handler that raises one of the message events, and starts it through StartWith. DeleteMessage
 * downloads at once when the entry has a title; otherwise it looks the entry up first and
 * downloads after the lookup succeeds. BeginDownload publishes its RequestSender in activeDownload
 * under syncRoot. The sender's handlers end in CompleteDownload, which records the result, raises
 * the outcome events and clears activeDownload. AbortDownload takes the sender out atomically,
 * aborts it and completes the download as cancelled.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class PurchaseManager : ControllerBase, INotifier, IMessageNotifier
{
	private EventHandler<ContextArgs<IMessageNotifier>> messageReceived;
	private EventHandler<ContextArgs<IMessageNotifier>> messageSent;
	private EventHandler<ContextArgs<IMessageNotifier>> messageFailed;
	private EventHandler<ContentBinding> contentReceived;
	private EventHandler<ContextArgs<IMessageNotifier>> messageRead;
	/// <summary>
	/// Guards activeDownload on its own, apart from the instance lock that the handler add/remove
	/// methods use.
	/// </summary>
	private readonly object syncRoot;
	/// <summary>
	/// Non-null only while a download is in flight. Being volatile lets IsBusy read it without
	/// taking syncRoot.
	/// </summary>
	private volatile IPridavexSession activeDownload;
	/// <summary>
	/// Holds the entry being downloaded. After data arrives it is replaced by a new entry that
	/// carries that data, and it may be replaced again by ResolveEntry.
	/// </summary>
	private ResourceEntry currentMessage;
	private string currentTarget;
	internal PurchaseManager(WelmeVanPlatform platform)
		: base(platform)
	{
		syncRoot = new object();
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMessageReceivedHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageReceived = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Combine(messageReceived, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMessageReceivedHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageReceived = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Remove(messageReceived, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMessageSentHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageSent = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Combine(messageSent, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMessageSentHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageSent = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Remove(messageSent, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMessageFailedHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageFailed = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Combine(messageFailed, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMessageFailedHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageFailed = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Remove(messageFailed, handler);
	}

	/// <summary>
	/// The overload is told apart by handler type: it registers for contentReceived, which is
	/// raised with a ContentBinding after a successful download.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMessageReceivedHandler(EventHandler<ContentBinding> handler)
	{
		contentReceived = (EventHandler<ContentBinding>)Delegate.Combine(contentReceived, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMessageReceivedHandler(EventHandler<ContentBinding> handler)
	{
		contentReceived = (EventHandler<ContentBinding>)Delegate.Remove(contentReceived, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMessageReadHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageRead = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Combine(messageRead, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMessageReadHandler(EventHandler<ContextArgs<IMessageNotifier>> handler)
	{
		messageRead = (EventHandler<ContextArgs<IMessageNotifier>>)Delegate.Remove(messageRead, handler);
	}

	public ResourceEntry CurrentMessage()
	{
		return currentMessage;
	}

	private void SetCurrentMessage(ResourceEntry entry)
	{
		currentMessage = entry;
	}

	public string CurrentTarget()
	{
		return currentTarget;
	}

	private void SetCurrentTarget(string target)
	{
		currentTarget = target;
	}

	public string ReadMessageText()
	{
		if (CurrentMessage() != null)
		{
			return CurrentMessage().Title();
		}
		return null;
	}

	public bool IsBusy()
	{
		return activeDownload != null;
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		if (request != null)
		{
			EntryRequest entryRequest = (EntryRequest)request;
			// Prefers the request's own entry and takes the fallback entry only when that is null;
			// a null request clears the entry and uses the default target.
			SetCurrentMessage(entryRequest.GetEntry() ?? entryRequest.GetFallbackEntry());
			SetCurrentTarget(entryRequest.GetTarget());
		}
		else
		{
			SetCurrentMessage(null);
			SetCurrentTarget(Cancel().GetDefaultTarget());
		}
	}

	public void SendMessage(ResourceEntry entry)
	{
		SendMessage(entry, (string)null);
	}

	public void SendMessage(ResourceEntry entry, string target)
	{
		// A null target is replaced by the default target. An explicitly empty target, or a
		// default that is null or empty, throws before the entry is checked.
		if (target == null)
		{
			target = Cancel().GetDefaultTarget();
		}
		if (string.IsNullOrEmpty(target))
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582801602));
		}
		if (entry == null)
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582808060));
		}
		EntrySubmitRequest request = new EntrySubmitRequest(entry, Cancel().GetSession().GetUser(), Cancel().GetSession().GetDevice(), target, Cancel().GetConnection());
		// A successful submit raises messageReceived through OnSubmitSucceeded.
		request.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(OnSubmitSucceeded));
		StartWith(new OperationCallback(AbortDownload), null, request);
	}

	private void OnSubmitSucceeded(object sender, TaskStatusEventArgs e)
	{
		Raise<IMessageNotifier>(this.messageReceived);
	}

	public void ReadMessage(ResourceEntry entry)
	{
		if (entry == null)
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582808060));
		}
		EntryPreparationRequest preparation = new EntryPreparationRequest(entry, Cancel().GetSession().GetUser(), Cancel().GetConnection());
		EntrySubmitRequest request = new EntrySubmitRequest(entry, Cancel().GetSession().GetUser(), Cancel().GetSession().GetDevice(), Cancel().GetDefaultTarget(), Cancel().GetConnection());
		// The preparation request is added as a child of a submit to the default target; a
		// successful read raises messageSent.
		request.AddChild(preparation);
		request.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(OnReadSucceeded));
		StartWith(new OperationCallback(AbortDownload), null, request);
	}

	private void OnReadSucceeded(object sender, TaskStatusEventArgs e)
	{
		Raise<IMessageNotifier>(this.messageSent);
	}

	public void ResendMessage(ResourceEntry entry)
	{
		if (entry == null)
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582808060));
		}
		EntryLookupRequest lookup = new EntryLookupRequest(entry, Cancel().GetSession().GetUser(), Cancel().GetConnection());
		// Resending only runs a lookup, and its success raises messageFailed.
		lookup.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(OnLookupSucceeded));
		StartWith(new OperationCallback(AbortDownload), null, lookup);
	}

	private void OnLookupSucceeded(object sender, TaskStatusEventArgs e)
	{
		Raise<IMessageNotifier>(this.messageFailed);
	}

	public void DeleteMessage(ResourceEntry entry)
	{
		if (entry == null)
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582808060));
		}
		// The type check is exact, so an instance of any subclass of ResourceEntry is rejected
		// with ArgumentOutOfRangeException.
		if (entry.GetType() != typeof(ResourceEntry))
		{
			throw new ArgumentOutOfRangeException(StringTable2.Lookup(-582808060), StringTable2.Lookup(-582784816));
		}
		// An entry without a title cannot be downloaded yet. A lookup runs first, and
		// OnLookupStateChanged starts the download with the entry the lookup returns.
		if (string.IsNullOrEmpty(entry.Title()))
		{
			EntryLookupRequest lookup = new EntryLookupRequest(entry, Cancel().GetSession().GetUser(), Cancel().GetConnection());
			lookup.AddSucceededHandler(new EventHandler<SessionWrapper>(OnLookupStateChanged));
			lookup.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(OnLookupSucceeded));
			StartWith(new OperationCallback(AbortDownload), null, lookup);
		}
		else
		{
			Start(new OperationCallback(BeginDownload), entry);
		}
	}

	private void OnLookupStateChanged(object sender, TaskStatusEventArgs e)
	{
		// Only a finished lookup counts. The handler removes itself and starts a download only on
		// FinishedWithSuccess; any other result starts nothing.
		if (e.IsFinished())
		{
			EntryLookupRequest lookup = e.GetState() as EntryLookupRequest;
			lookup.RemoveSucceededHandler(new EventHandler<SessionWrapper>(OnLookupStateChanged));
			if (e.GetStatus() == JobState.FinishedWithSuccess)
			{
				BeginDownload(this, lookup, lookup.GetEntry());
			}
		}
	}

	private void OnDownloadFailed(object sender, ResponseEventArgs e)
	{
		CompleteDownload(e);
	}

	private void OnDownloadData(object sender, ResponseEventArgs e)
	{
		// Wraps the current entry and the received data in a new ResourceEntry before completing,
		// so contentReceived handlers see the data.
		SetCurrentMessage(new ResourceEntry(CurrentMessage(), e.GetData(), null, null));
		CompleteDownload(e);
	}

	private void CompleteDownload(ResponseEventArgs response)
	{
		// A null response comes only from AbortDownload. It is reported as RequestCancelled,
		// followed by OnCancelled and messageRead. CurrentMessage must be set here because its
		// digest goes into the message.
		if (response == null)
		{
			SetResult(new ApiError(StringTable2.Lookup(-582784839) + CurrentMessage().Digest() + StringTable2.Lookup(-582797856), ResultCode.RequestCancelled));
			OnCancelled(new ContextArgs<INotifier>(this));
			Raise<IMessageNotifier>(messageRead);
		}
		else
		{
			// Unhooks both handlers so the client cannot call back into this download again. The
			// missing-title path in BeginDownload has no client and skips this step.
			if (response.GetClient() != null)
			{
				response.GetClient().RemoveDataHandler(new EventHandler<ResponseEventArgs>(OnDownloadData));
				response.GetClient().RemoveErrorHandler(new EventHandler<ResponseEventArgs>(OnDownloadFailed));
			}
			// Any status other than OK counts as a failure. For example, the NotFound response
			// built for an entry without a title ends here with a NotFound result, OnFailed and
			// messageRead.
			if (response.GetStatusCode() != HttpStatusCode.OK)
			{
				object[] parts = new object[6];
				parts[0] = StringTable2.Lookup(-582784871);
				parts[1] = CurrentMessage().Digest();
				parts[2] = StringTable2.Lookup(-582784902);
				parts[3] = response.GetStatusCode();
				parts[4] = StringTable2.Lookup(-582802826);
				parts[5] = response.GetErrorMessage();
				SetResult(new ApiError(string.Concat(parts), ResultCode.NotFound, ErrorCode.GameItemReceiptDataVerificationFailed));
				OnFailed(new ContextArgs<INotifier>(this));
				Raise<IMessageNotifier>(messageRead);
			}
			else
			{
				SetResult(null);
				OnSucceeded(new ContextArgs<INotifier>(this));
				ContentBinding binding = new ContentBinding(this, CurrentMessage());
				// Handlers may set text on the binding. Non-empty text makes the friend service
				// resolve a replacement for the current entry.
				RaiseArgs<ContentBinding>(contentReceived, binding);
				if (!string.IsNullOrEmpty(binding.Text()))
				{
					SetCurrentMessage(Cancel().GetFriendService().ResolveEntry(CurrentMessage(), binding.Text()));
				}
			}
			// Only this branch clears the field; the null-response branch is reached from
			// AbortDownload, which has already cleared it.
			lock (syncRoot)
			{
				activeDownload = null;
			}
		}
	}

	public void StopDownload()
	{
		Start(new OperationCallback(AbortDownload), CurrentMessage());
	}

	private void BeginDownload(object sender, RequestBase request, object state)
	{
		// A download that is still running is aborted first. It completes as cancelled, with its
		// events, before the new one starts.
		if (IsBusy())
		{
			AbortDownload(sender, request, state);
		}
		ResourceEntry entry = state as ResourceEntry;
		// The title is what the RequestSender is built from, so an empty title fails at once
		// without any request being sent.
		if (string.IsNullOrEmpty(entry.Title()))
		{
			OnDownloadFailed(null, new ResponseEventArgs(null, HttpStatusCode.NotFound, StringTable2.Lookup(-582784960)));
			return;
		}
		SetResult(null);
		SetCurrentMessage(entry);
		RequestSender requestSender = new RequestSender(entry.Title(), Encoding.UTF8, null, Encoding.UTF8, null, Cancel().GetGame());
		requestSender.SetTimeout(1800000);
		requestSender.AddDataHandler(OnDownloadData);
		requestSender.AddErrorHandler(OnDownloadFailed);
		// Posting inside the lock means AbortDownload cannot take the sender until Post has
		// returned, so it never aborts a sender that has been published but not yet posted.
		lock (syncRoot)
		{
			activeDownload = requestSender;
			requestSender.Post(StringTable2.Lookup(-582795947), BodyMode.Raw);
		}
	}

	private void AbortDownload(object sender, RequestBase request, object state)
	{
		IPridavexSession download;
		// Swapping under the lock lets only one caller obtain the download; concurrent callers see
		// null and do nothing.
		lock (syncRoot)
		{
			download = activeDownload;
			activeDownload = null;
		}
		if (download != null)
		{
			// The state argument becomes the current entry before completion; StopDownload passes
			// CurrentMessage so the entry stays the same.
			SetCurrentMessage(state as ResourceEntry);
			download.Abort();
			CompleteDownload(null);
		}
	}
}
