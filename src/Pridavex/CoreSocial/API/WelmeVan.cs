/*
 * Supplies the Unity-side plumbing of the client: a binary payload builder that is read out as
 * base64, an event-args type holding two users, factory methods that build the social platform
 * from config text, a frame-pumped dispatcher, and a MonoBehaviour that drives a WWW request as
 * its own coroutine. Work posted to UnityDispatcher from any thread is queued under a lock and
 * then run by Update on Unity's main thread. Its static QueueOnThreadPool variants run the same
 * action wrappers on the .NET thread pool instead. WwwRequestBehaviour must get its URL, body,
 * headers and timeout through Initialize before Unity calls Start. It then polls the request each
 * frame and raises its completed handlers on finish or timeout. Its static helpers convert between
 * a token string and an expiry plus a string, with the expiry in milliseconds since the Unix
 * epoch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Builds a binary payload in memory in which every item is zero-padded to a 4-byte boundary, and
/// hands it out as base64 text via ToString. The constructor writes a three-word header: version, a
/// zero word, then the platform value.
/// </summary>
internal sealed class Base64PayloadWriter : IDisposable
{
	private MemoryStream stream;

	public Base64PayloadWriter(uint version, Platform2 platform)
	{
		this.stream = new MemoryStream();
		this.WriteUInt(version);
		this.WriteUInt(0u);
		this.WriteUInt((uint)platform);
	}

	/// <summary>
	/// The finalizer passes false, so Release does nothing here; the stream is only disposed
	/// through Dispose.
	/// </summary>
	~Base64PayloadWriter()
	{
		this.Release(false);
	}

	public void Dispose()
	{
		this.Release(true);
	}

	/// <summary>
	/// A second call finds the stream null and returns. Afterwards ToString yields an empty string,
	/// but WriteBytes would dereference the null stream, so all writes must come before Dispose.
	/// </summary>
	public void Release(bool disposing)
	{
		if (disposing && this.stream != null)
		{
			this.stream.Dispose();
			this.stream = null;
		}
	}

	/// <summary>
	/// Copies the whole buffer from position 0, then seeks back to the end so that later writes
	/// keep appending instead of overwriting the header.
	/// </summary>
	public override string ToString()
	{
		if (this.stream == null)
		{
			return string.Empty;
		}
		this.stream.Flush();
		this.stream.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[this.stream.Length];
		this.stream.Read(array, 0, array.Length);
		this.stream.Seek(0L, SeekOrigin.End);
		return Convert.ToBase64String(array);
	}

	/// <summary>
	/// Writes data, an optional zero terminator, then zero bytes up to the next multiple of 4 of
	/// this call's own length. Example: 2 data bytes plus the terminator make 3, so 1 pad byte
	/// follows; 4 bytes need none. Null data with terminate writes one zero and three pad bytes,
	/// and null data without terminate writes nothing.
	/// </summary>
	private void WriteBytes(byte[] data, bool terminate)
	{
		if (data != null && data.Length > 0)
		{
			this.stream.Write(data, 0, data.Length);
		}
		if (terminate)
		{
			this.stream.WriteByte(0);
		}
		int num = ((data == null) ? 0 : data.Length) + (terminate ? 1 : 0);
		if (num % 4 == 0)
		{
			return;
		}
		int num2 = 4 - num % 4;
		for (int i = 0; i < num2; i++)
		{
			this.stream.WriteByte(0);
		}
	}

	/// <summary>
	/// BitConverter gives exactly 4 bytes in the machine's byte order, so a uint never needs
	/// padding.
	/// </summary>
	private void WriteUInt(uint value)
	{
		this.WriteBytes(BitConverter.GetBytes(value), false);
	}

	/// <summary>
	/// Puts the id in the upper 16 bits and the type in the lower 16; e.g. id 3 with type 2 gives
	/// 0x00030002. Any id bits above 16 are shifted out.
	/// </summary>
	private static uint MakeFieldHeader(FieldId id, FieldType type)
	{
		return (uint)id << 16 | (uint)type;
	}

	/// <summary>
	/// Each field is a header word followed by its value: 8 bytes in total for a uint field, 12 for
	/// a double field.
	/// </summary>
	public void WriteUIntField(FieldId id, uint value)
	{
		this.WriteUInt(MakeFieldHeader(id, FieldType.UInt));
		this.WriteBytes(BitConverter.GetBytes(value), false);
	}

	public void WriteDoubleField(FieldId id, double value)
	{
		this.WriteUInt(MakeFieldHeader(id, FieldType.Double));
		this.WriteBytes(BitConverter.GetBytes(value), false);
	}

	/// <summary>
	/// Layout: header word, a length word of value.Length + 1 (1 for null), the UTF-8 bytes and a
	/// zero, then padding. "ab" gives header, 3, 'a' 'b' 0, and one pad byte, 12 bytes in all; null
	/// gives header, 1, a lone zero and three pad bytes.
	/// </summary>
	public void WriteStringField(FieldId id, string value)
	{
		this.WriteUInt(MakeFieldHeader(id, FieldType.String));
		this.WriteUInt((uint)((value != null) ? (value.Length + 1) : 1));
		this.WriteBytes((value == null) ? null : Encoding.UTF8.GetBytes(value), true);
	}
}

/// <summary>
/// Session event args that hold two UserModel values, set only by the constructor through private
/// setters.
/// </summary>
internal sealed class PairedRequest : SessionEventArgs
{
	private UserModel first;

	private UserModel second;

	internal PairedRequest(Session session, UserModel first, UserModel second) : base(session)
	{
		// Only a null second user is rejected; a null first user is stored as given.
		if (second == null)
		{
			throw new ArgumentNullException("assignee isn't allowed to be null");
		}
		this.SetFirst(first);
		this.SetSecond(second);
	}

	public UserModel GetFirst()
	{
		return this.first;
	}

	private void SetFirst(UserModel value)
	{
		this.first = value;
	}

	public UserModel GetSecond()
	{
		return this.second;
	}

	private void SetSecond(UserModel value)
	{
		this.second = value;
	}

	/// <summary>
	/// Not one of the two stored users: returns GetUser() on the result of the inherited cbh().
	/// </summary>
	public UserModel GetResult()
	{
		return this.cbh().GetUser();
	}
}

namespace Pridavex.CoreSocial.API
{
	/// <summary>
	/// Public entry points that return a WelmeVanPlatform typed as Unity's ISocialPlatform.
	/// </summary>
	public static class WelmeVanClient
	{
		/// <summary>
		/// Takes the config text itself, not a path to it.
		/// </summary>
		public static ISocialPlatform Create(string configFileContent)
		{
			return new WelmeVanPlatform(new PackageInfo2(configFileContent));
		}

		/// <summary>
		/// Reads the config text from the resource Games/WelmeVanIntegration.scml through
		/// PackageInfo2.LoadTextResource, then builds the platform the same way as the overload
		/// above.
		/// </summary>
		public static ISocialPlatform Create()
		{
			return new WelmeVanPlatform(new PackageInfo2(PackageInfo2.LoadTextResource("Games/WelmeVanIntegration.scml")));
		}
	}

	/// <summary>
	/// Must sit on an active GameObject: only Unity's per-frame call to Update drains the queue, so
	/// posted work waits for the next frame and runs on the main thread in posting order.
	/// </summary>
	public sealed class UnityDispatcher : MonoBehaviour, IDispatcher
	{
		/// <summary>
		/// Locked on itself by Enqueue and Update, because posts can come from any thread.
		/// </summary>
		private readonly List<UnityDispatcher.PendingAction> pending = new List<UnityDispatcher.PendingAction>();

		/// <summary>
		/// Touched only by Update; holds the batch taken from pending for the current frame.
		/// </summary>
		private readonly List<UnityDispatcher.PendingAction> executing = new List<UnityDispatcher.PendingAction>();

		/// <summary>
		/// All three Post methods funnel here; the lock keeps concurrent Add calls and Update's
		/// swap from interleaving.
		/// </summary>
		private void Enqueue(UnityDispatcher.PendingAction action)
		{
			List<UnityDispatcher.PendingAction> checkLockObject;
			Monitor.Enter(checkLockObject = this.pending);
			try
			{
				this.pending.Add(action);
			}
			finally
			{
				Monitor.Exit(checkLockObject);
			}
		}

		/// <summary>
		/// A null callback is dropped without error, as are null delegates in the other two Post
		/// methods, so the wrappers' null checks are not reached through these paths.
		/// </summary>
		void IDispatcher.Post(Callback callback)
		{
			if (callback != null)
			{
				this.Enqueue(new UnityDispatcher.PlainAction(callback));
			}
		}

		void IDispatcher.Post<T>(T value, Action<T> action)
		{
			if (action != null)
			{
				this.Enqueue(new UnityDispatcher.ValueAction<T>(value, action));
			}
		}

		void IDispatcher.PostEvent<T>(EventHandler<T> handler, object sender, T args)
		{
			if (handler != null)
			{
				this.Enqueue(new UnityDispatcher.EventAction<T>(handler, sender, args));
			}
		}

		/// <summary>
		/// Runs on a thread pool thread rather than the main thread, so the callback must not use
		/// Unity APIs that require the main thread. No dispatcher instance is needed.
		/// </summary>
		internal static void QueueOnThreadPool(Callback callback)
		{
			if (callback != null)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(UnityDispatcher.ExecuteAction), new UnityDispatcher.PlainAction(callback));
			}
		}

		internal static void QueueValueOnThreadPool<T>(T value, Action<T> action)
		{
			if (action != null)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(UnityDispatcher.ExecuteAction), new UnityDispatcher.ValueAction<T>(value, action));
			}
		}

		internal static void QueueEventOnThreadPool<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
		{
			if (handler != null)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(UnityDispatcher.ExecuteAction), new UnityDispatcher.EventAction<T>(handler, sender, args));
			}
		}

		/// <summary>
		/// Exceptions from the action are caught and discarded here, so a failing item ends
		/// silently instead of escaping onto the pool thread.
		/// </summary>
		private static void ExecuteAction(object state)
		{
			try
			{
				((UnityDispatcher.PendingAction)state).Execute();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The unlocked count check is only a fast path. The batch is swapped under the lock, then
		/// executed outside it, so a callback can post more work without deadlock; that work runs
		/// on the next frame. An exception in a callback stops the loop, and executing is still
		/// cleared.
		/// </summary>
		public void Update()
		{
			if (this.pending.Count == 0)
			{
				return;
			}
			List<UnityDispatcher.PendingAction> checkLockObject;
			Monitor.Enter(checkLockObject = this.pending);
			try
			{
				this.executing.AddRange(this.pending);
				this.pending.Clear();
			}
			finally
			{
				Monitor.Exit(checkLockObject);
			}
			try
			{
				// Actions after a throwing one in this batch are lost, not requeued, and the
				// exception leaves Update.
				foreach (UnityDispatcher.PendingAction current in this.executing)
				{
					current.Execute();
				}
			}
			finally
			{
				this.executing.Clear();
			}
		}

		/// <summary>
		/// Captures a delegate together with its arguments at post time, so that one list can hold
		/// calls of any shape.
		/// </summary>
		private abstract class PendingAction
		{
			protected PendingAction()
			{
			}

			public abstract void Execute();
		}

		private sealed class PlainAction : UnityDispatcher.PendingAction
		{
			private readonly Callback callback;

			public PlainAction(Callback callback)
			{
				if (callback == null)
				{
					throw new ArgumentNullException("the delegate to dispatch can't be null");
				}
				this.callback = callback;
			}

			public override void Execute()
			{
				this.callback();
			}
		}

		private sealed class ValueAction<T> : UnityDispatcher.PendingAction
		{
			private readonly T value;

			private readonly Action<T> action;

			public ValueAction(T value, Action<T> action)
			{
				if (action == null)
				{
					throw new ArgumentNullException("the delegate to dispatch can't be null");
				}
				this.value = value;
				this.action = action;
			}

			public override void Execute()
			{
				this.action(this.value);
			}
		}

		private sealed class EventAction<T> : UnityDispatcher.PendingAction where T : EventArgs
		{
			private readonly EventHandler<T> handler;

			private readonly object sender;

			private readonly T args;

			public EventAction(EventHandler<T> handler, object sender, T args)
			{
				// Only the handler is checked; sender and args may be null.
				if (handler == null)
				{
					throw new ArgumentNullException("sender can't be null for events");
				}
				this.handler = handler;
				this.sender = sender;
				this.args = args;
			}

			public override void Execute()
			{
				this.handler(this.sender, this.args);
			}
		}
	}

	/// <summary>
	/// Serves as its own coroutine: Start passes this object to StartCoroutine, and Unity calls
	/// MoveNext once per frame until it returns false.
	/// </summary>
	public sealed class WwwRequestBehaviour : MonoBehaviour, IEnumerator
	{
		private string url;

		private WWW request;

		private byte[] postData;

		private Hashtable headers;

		private BodyMode bodyMode;

		private float startTime;

		private float timeoutSeconds;

		/// <summary>
		/// Completed handlers, combined by AddCompleted and removed by RemoveCompleted.
		/// </summary>
		private EventHandler<EventArgs> completed;

		private object current;

		private string text;

		private Encoding encoding;

		private HttpStatusCode statusCode;

		private string errorMessage;

		internal WwwRequestBehaviour()
		{
		}

		/// <summary>
		/// Synchronized locks the instance, so concurrent adds and removes don't lose each other's
		/// handlers.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void AddCompleted(EventHandler<EventArgs> handler)
		{
			this.completed = (EventHandler<EventArgs>)Delegate.Combine(this.completed, handler);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void RemoveCompleted(EventHandler<EventArgs> handler)
		{
			this.completed = (EventHandler<EventArgs>)Delegate.Remove(this.completed, handler);
		}

		/// <summary>
		/// Must run before Unity calls Start, which reads url, postData and headers. The timeout is
		/// in milliseconds: 2500 becomes 2.5 seconds.
		/// </summary>
		internal void Initialize(string url, string method, byte[] data, Hashtable headers, BodyMode mode, int timeout)
		{
			this.url = url;
			this.postData = data;
			this.headers = headers;
			this.timeoutSeconds = (float)timeout / 1000f;
			this.bodyMode = mode;
		}

		/// <summary>
		/// The start time is taken before the WWW is created, so the timeout counts from the moment
		/// the request is created.
		/// </summary>
		public void Start()
		{
			this.startTime = Time.realtimeSinceStartup;
			this.request = new WWW(this.url, this.postData, this.headers);
			base.StartCoroutine(this.WaitForRequest());
		}

		internal IEnumerator WaitForRequest()
		{
			return this;
		}

		/// <summary>
		/// False once the request is done or the timeout has passed; MoveNext relies on this to
		/// choose between waiting another frame and finishing.
		/// </summary>
		private bool IsRunning()
		{
			return this.request != null && !this.request.isDone && !this.IsTimedOut();
		}

		/// <summary>
		/// A timeout is checked first, so it wins even when the request has also completed: text
		/// and encoding become null and the status is RequestTimeout. Otherwise encoding, status
		/// and message come from the response headers through UrlCodec.
		/// </summary>
		private void OnRequestFinished()
		{
			if (this.IsTimedOut())
			{
				this.SetText(null);
				this.SetEncoding(null);
				this.SetStatusCode(HttpStatusCode.RequestTimeout);
				this.SetErrorMessage("Request timed out");
			}
			else
			{
				this.SetText(UrlCodec.GetMimeType(this.request.responseHeaders));
				this.SetEncoding(UrlCodec.GetCharset(this.request.responseHeaders));
				this.SetStatusCode(UrlCodec.GetStatusCode(this.request.responseHeaders));
				this.SetErrorMessage(UrlCodec.GetStatusMessage(this.request.responseHeaders));
			}
			// Handlers get this object as sender and null args, so they must read results back
			// through the getters here.
			if (this.request.isDone || this.IsTimedOut())
			{
				EventRaiser.Raise<EventArgs>(this.completed, this, null);
			}
		}

		internal byte[] GetBytes()
		{
			return this.request.bytes;
		}

		internal string GetError()
		{
			return this.request.error;
		}

		/// <summary>
		/// Strict comparison: with a 1-second timeout, the request counts as timed out only once
		/// more than 1 s of real time has passed since Start. realtimeSinceStartup keeps running
		/// while Time.timeScale is 0.
		/// </summary>
		internal bool IsTimedOut()
		{
			return this.timeoutSeconds < Time.realtimeSinceStartup - this.startTime;
		}

		internal string GetText()
		{
			return this.text;
		}

		private void SetText(string value)
		{
			this.text = value;
		}

		/// <summary>
		/// Returns the BodyMode given to Initialize.
		/// </summary>
		internal BodyMode GetCallback()
		{
			return this.bodyMode;
		}

		internal Encoding GetEncoding()
		{
			return this.encoding;
		}

		private void SetEncoding(Encoding value)
		{
			this.encoding = value;
		}

		internal HttpStatusCode GetStatusCode()
		{
			return this.statusCode;
		}

		private void SetStatusCode(HttpStatusCode value)
		{
			this.statusCode = value;
		}

		internal string GetErrorMessage()
		{
			return this.errorMessage;
		}

		private void SetErrorMessage(string value)
		{
			this.errorMessage = value;
		}

		public object Current
		{
			get
			{
				return this.current;
			}
		}

		/// <summary>
		/// While the request is running, yields WaitForEndOfFrame so the check repeats at the next
		/// frame's end. On the last call it clears Current and returns false, so OnRequestFinished
		/// runs once per coroutine run.
		/// </summary>
		public bool MoveNext()
		{
			if (this.IsRunning())
			{
				this.current = new WaitForEndOfFrame();
				return true;
			}
			this.current = null;
			this.OnRequestFinished();
			return false;
		}

		/// <summary>
		/// Only clears Current; the request is not restarted.
		/// </summary>
		public void Reset()
		{
			this.current = null;
		}

		/// <summary>
		/// Both arguments must be non-empty: empty strings also raise ArgumentNullException.
		/// </summary>
		internal static void ParseSignature(string token, string receiver, out DateTime expires, out string signature)
		{
			if (string.IsNullOrEmpty(token))
			{
				throw new ArgumentNullException("sToken can't be null or empty");
			}
			if (string.IsNullOrEmpty(receiver))
			{
				throw new ArgumentNullException("sReceiver can't be null or empty");
			}
			JsonParser parser = new JsonParser();
			IValueBag values = parser.Parse(token);
			signature = values.__nbc1cd1113cdeb30ac7da2e22(receiver, null).__nbc1cd1113cdeb30ac7da2e22();
			// The expire entry is read as milliseconds since the Unix epoch, divided by 1000 and
			// added as seconds, so 1500 gives 1.5 s after the epoch. BuildSignature writes expire
			// in this unit.
			expires = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(values.__nbc1cd1113cdeb30ac7da2e22("expire", 0.0).__nbc1cd1113cdeb30ac7da2e22() / 1000.0);
		}

		/// <summary>
		/// Counterpart of ParseSignature: binds userId with scope and "expire" with the expiry in
		/// milliseconds, then returns the writer's text.
		/// </summary>
		internal static string BuildSignature(string userId, DateTime expires, string scope)
		{
			if (string.IsNullOrEmpty(userId))
			{
				throw new ArgumentNullException("sUserId can't be null or empty");
			}
			if (string.IsNullOrEmpty(scope))
			{
				throw new ArgumentNullException("sScope can't be null or empty");
			}
			string result;
			using (DateTimeTicks writer = new DateTimeTicks(false))
			{
				using (writer.__n8dafb2a7d53b4bbfbf9d8097())
				{
					writer.BindNamed(userId, scope);
					// Floors to whole milliseconds since the epoch: an expiry 2.7005 s after it is
					// written as 2700.
					writer.BindNamed("expire", Math.Floor((expires - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds));
				}
				result = writer.ToString();
			}
			return result;
		}
	}
}
