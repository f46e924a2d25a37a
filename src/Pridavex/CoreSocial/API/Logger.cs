using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Static registry of log listeners that starts with one ConsoleLogger, and Log writes each entry
/// to every registered listener. Log, AddListener, RemoveListener and Shutdown all lock on
/// typeof(Logger) while they touch the list. Calls to methods marked Conditional("TRACE") are
/// dropped from builds without the TRACE symbol, and BreakIfAttached calls are dropped without
/// DEBUG.
/// </summary>
internal static class Logger
{
	/// <summary>
	/// Created once in the static constructor. Shutdown empties it but keeps the same list object,
	/// so later AddListener calls still work.
	/// </summary>
	private static IList<IItemProvider> listeners;

	static Logger()
	{
		SetListeners(new List<IItemProvider>());
		Logger.GetListeners().Add(new ConsoleLogger());
	}

	public static IList<IItemProvider> GetListeners()
	{
		return Logger.listeners;
	}

	private static void SetListeners(IList<IItemProvider> value)
	{
		Logger.listeners = value;
	}

	public static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
	{
		Logger.HandleException(args.ExceptionObject as Exception, args.IsTerminating);
	}

	private static void HandleException(Exception exception, bool isTerminating)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Info(string source, string message)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Log(string source, string message, Exception exception)
	{
		LogEntry entry = new LogEntry(source, message, exception);
		// Listeners run in registration order while the lock is held, so AddListener or
		// RemoveListener on another thread waits until the dispatch ends.
		lock (typeof(Logger))
		{
			foreach (IItemProvider listener in Logger.GetListeners())
			{
				listener.Write(entry);
			}
		}
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Error(string message, Exception exception)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Info(string message)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Error(Exception exception)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Warn(string message)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Warn(Exception exception)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Debug(string message)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Debug(Exception exception)
	{
	}

	[Conditional("TRACE")]
	public static void Verbose(string message)
	{
	}

	[Conditional("TRACE")]
	public static void Verbose(Exception exception)
	{
	}

	[Conditional("TRACE")]
	public static void Critical(string message)
	{
	}

	[Conditional("TRACE")]
	public static void Critical(Exception exception)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Error2(Exception exception)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Error(string message)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Fatal(Exception exception)
	{
	}

	[Conditional("TRACE"), DebuggerStepThrough]
	public static void Fatal(string message)
	{
	}

	[Conditional("DEBUG"), DebuggerStepThrough, DebuggerNonUserCode]
	public static void BreakIfAttached()
	{
        // Breaks only when a debugger is attached, so running without one is unaffected.
        if (Debugger.IsAttached)
		{
			Debugger.Break();
		}
	}

	public static void AddListener(IItemProvider listener)
	{
		lock (typeof(Logger))
		{
			Logger.GetListeners().Add(listener);
		}
	}

	/// <summary>
	/// Removes only the first listener whose Prefix matches ordinally, then returns true. Returning
	/// straight after RemoveAt means the foreach never continues over the changed list.
	/// </summary>
	public static bool RemoveListener(string prefix)
	{
		lock (typeof(Logger))
		{
			int index = 0;
			foreach (IItemProvider listener in Logger.GetListeners())
			{
				if (string.CompareOrdinal(listener.Prefix(), prefix) == 0)
				{
					Logger.GetListeners().RemoveAt(index);
                    return true;
				}
				index++;
			}
		}
		return false;
	}

	/// <summary>
	/// Listeners are copied and the list is cleared under the lock, then disposed outside it, so
	/// Dispose runs without the lock held. Listeners that are not IDisposable are just dropped.
	/// </summary>
	public static void Shutdown()
	{
		IItemProvider[] array;
		lock (typeof(Logger))
		{
			array = new IItemProvider[Logger.GetListeners().Count];
			Logger.GetListeners().CopyTo(array, 0);
			Logger.GetListeners().Clear();
		}
		IItemProvider[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IItemProvider listener = array2[i];
			IDisposable disposable;
			if ((disposable = (listener as IDisposable)) != null)
			{
				disposable.Dispose();
			}
		}
	}

	public static void Close()
	{
		Logger.Shutdown();
	}
}
