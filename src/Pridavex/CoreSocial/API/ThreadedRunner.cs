/*
 * Runs record nodes in queue order on one dedicated worker thread while other threads add, cancel
 * or clear them. Callers change the list and hash-code map under _syncObject and signal the
 * AutoResetEvent. Run then wakes, takes the current node or the queue head, and executes it. A
 * node that is still executing afterwards stays current until its StateChanged reports it
 * finished, which releases it and signals the worker again.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class ThreadedRunner : IListManager
{
  private readonly object _syncObject;
  private readonly AutoResetEvent _eventHandle;
  private readonly List<IRecordNode> _toDispatch;
  /// <summary>
  /// Keyed by GetHashCode, so two distinct nodes with equal hash codes count as the same node.
  /// </summary>
  private readonly Dictionary<int, IRecordNode> _toDispatchMap;
  private readonly bool _runInBackground;
  private int _count;
  private volatile bool _stopping;
  private IRecordNode _current;
  private Thread _runnerThread;
  private System.EventHandler<ItemEventArgs> _dispatchedEventHandler;
  private System.EventHandler<RunnerStateEventArgs> _stoppedEventHandler;
  private System.EventHandler<OperationFailure> _taskErrorEventHandler;
  private string _name;

  public ThreadedRunner(string name, bool runInBackground)
  {
    _syncObject = new object();
    _eventHandle = new AutoResetEvent(false);
    _toDispatch = new List<IRecordNode>();
    _toDispatchMap = new Dictionary<int, IRecordNode>();
    _runInBackground = runInBackground;

    SetName(name);
  }

  public ThreadedRunner(string name) : this(name, false)
  {
  }

  public ThreadedRunner() : this(null, false)
  {
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void SubscribeFailed(EventHandler<ItemEventArgs> value)
  {
    _dispatchedEventHandler += value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void UnsubscribeFailed(EventHandler<ItemEventArgs> value)
  {
    _dispatchedEventHandler -= value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void SubscribeFailed(EventHandler<RunnerStateEventArgs> value)
  {
    _stoppedEventHandler += value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void UnsubscribeFailed(EventHandler<RunnerStateEventArgs> value)
  {
    _stoppedEventHandler -= value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void SubscribeFailed(EventHandler<OperationFailure> value)
  {
    _taskErrorEventHandler += value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void UnsubscribeFailed(EventHandler<OperationFailure> value)
  {
    _taskErrorEventHandler -= value;
  }

  public string Name
  {
    get { return _name; }
  }

  public void SetName(string value)
  {
    _name = value;
  }

  /// <summary>
  /// True from Start until StopWithReason clears the thread field, even while the worker is still
  /// finishing.
  /// </summary>
  public bool IsRunning
  {
    get { return (_runnerThread != null); }
  }

  public IRecordNode Current
  {
    get { return _current; }
  }

  public IEnumerable<IRecordNode> Pending
  {
    get
    {
      IEnumerable<IRecordNode> result;

      System.Threading.Monitor.Enter(_syncObject);
      try
      {
        result = _toDispatch.ToArray();
      }
      finally
      {
        System.Threading.Monitor.Exit(_syncObject);
      }

      return result;
    }
  }

  public int Count
  {
    get { return _count; }
  }

  /// <summary>
  /// A duplicate top-level node throws ArgumentException; the signal wakes the worker to pick up
  /// the new node.
  /// </summary>
  public void AddItem(IRecordNode task)
  {
    if (task == null)
    {
      throw new ArgumentNullException(StringTable2.Get(-582800492));
    }

    Enqueue(task, true);

    _eventHandle.Set();
  }

  public void AddAction(Action<IListManager> method)
  {
    AddItem(new ActionTask(method));
  }

  /// <summary>
  /// Stops at the first duplicate with ArgumentException, leaving earlier nodes queued but without
  /// the wake-up signal.
  /// </summary>
  public void AddRange(IEnumerable<IRecordNode> tasks)
  {
    if (tasks == null)
    {
      throw new ArgumentNullException(StringTable2.Get(-582800541));
    }

    foreach (var task in tasks)
    {
      Enqueue(task, true);
    }

    _eventHandle.Set();
  }

  private bool Contains(IRecordNode task)
  {
    return _toDispatchMap.ContainsKey(task.GetHashCode());
  }

  private void Enqueue(IRecordNode task, bool throwEx)
  {
    // Children are queued ahead of their parent, and a mismatched Parent throws. A child that is
    // already queued is skipped silently because throwEx is false.
    if (task.Children != null)
    {    // handle sub tasks
      foreach (var subTask in task.Children)
      {
        if (subTask.Parent != task)
        {
          throw new ArgumentOutOfRangeException(StringTable2.Get(-582800492), StringTable2.Get(-582800529));
        }

        Enqueue(subTask, false);
      }
    }

    System.Threading.Monitor.Enter(_syncObject);
    try
    {
      if (Contains(task))
      {
        if (throwEx)
        {
          throw new ArgumentException(StringTable2.Get(-582800631));
        }

        return;
      }

      task.StateChanged += new EventHandler<TaskStatusEventArgs>(OnTaskStateChanged);
      _toDispatch.Add(task);
      _toDispatchMap.Add(task.GetHashCode(), task);
      _count = _toDispatch.Count;
    }
    finally
    {
      System.Threading.Monitor.Exit(_syncObject);
    }

    // Raised outside the lock so handlers do not block the worker's GetNextTask while they run; a
    // duplicate returns before reaching this point.
    EventRaiser.Raise<ItemEventArgs>(_dispatchedEventHandler, this, new ItemEventArgs(this, task));
  }

  /// <summary>
  /// Cancels and detaches the current node, then ReleaseCurrent removes it and wakes the worker;
  /// with no current node, nothing happens.
  /// </summary>
  public void Post(object context)
  {
    if (_current != null)
    {
      _current.Cancel2(context);
      _current.StateChanged -= OnTaskStateChanged;
    }

    ReleaseCurrent();
  }

  public void PostItem(IRecordNode task, object context)
  {
    if (task == null)
    {
      throw new ArgumentNullException(StringTable2.Get(-582800492));
    }

    task.Cancel2(context);

    Release(task);
  }

  /// <summary>
  /// The current node goes through ReleaseCurrent so that _current is cleared and the worker woken;
  /// any other node is dropped from the list and the map if present.
  /// </summary>
  private void Release(IRecordNode task)
  {
    task.StateChanged -= OnTaskStateChanged;

    if (task == _current)
    {
      ReleaseCurrent();
      return;
    }

    System.Threading.Monitor.Enter(_syncObject);
    try
    {
      if (Contains(task))
      {
        _toDispatch.Remove(task);
        _toDispatchMap.Remove(task.GetHashCode());
        _count = _toDispatch.Count;
      }
    }
    finally
    {
      System.Threading.Monitor.Exit(_syncObject);
    }
  }

  public void Clear(object context)
  {
    IRecordNode[] currentTasks;
    int i;
    IRecordNode task;

    System.Threading.Monitor.Enter(_syncObject);
    try
    {
      currentTasks = _toDispatch.ToArray();
      _toDispatch.Clear();
      _toDispatchMap.Clear();
      _count = 0;
      _current = null;
    }
    finally
    {
      System.Threading.Monitor.Exit(_syncObject);
    }

    // Cancellation runs outside the lock in reverse queue order, with handlers already detached so
    // that it cannot re-enter Release.
    if (currentTasks.Length > 0)
    {
      for (i = currentTasks.Length - 1; i >= 0; i--)
      {
        task = currentTasks[i];
        task.StateChanged -= OnTaskStateChanged;
        task.Cancel2(context);
      }
    }

    // The final signal wakes the worker, which exits if a stop is pending and the count is now 0.
    System.Threading.Monitor.Enter(_syncObject);
    try
    {
      _eventHandle.Set();
    }
    finally
    {
      System.Threading.Monitor.Exit(_syncObject);
    }
  }

  private void ReleaseCurrent()
  {
    System.Threading.Monitor.Enter(_syncObject);
    try
    {
      if (_current != null)
      {
        _toDispatch.Remove(_current);
        _toDispatchMap.Remove(_current.GetHashCode());
        _count = _toDispatch.Count;
        _current = null;
        _eventHandle.Set();
      }
    }
    finally
    {
      System.Threading.Monitor.Exit(_syncObject);
    }
  }

  /// <summary>
  /// A second Start while a thread exists does nothing. The first signal makes the worker check the
  /// queue at once.
  /// </summary>
  public void Start()
  {
    if (_runnerThread == null)
    {
      _stopping = false;

      _runnerThread = new Thread(Run);
      _runnerThread.Name = Name;
      _runnerThread.IsBackground = _runInBackground;
      _runnerThread.Start();

      _eventHandle.Set();
    }
  }

  public void Stop(bool dispose)
  {
    StopWithReason(dispose, null);
  }

  public void StopWithReason(bool dispose, object context)
  {
    if (_runnerThread != null)
    {
      Thread runnerThread = _runnerThread;

      // Join returns only after Run leaves its loop, which requires a count of 0 while the thread
      // field is still set, so queued nodes are worked off first. Called from the worker itself,
      // Join would never return.
      if (dispose)
      {
        _stopping = true;
        _eventHandle.Set();
        runnerThread.Join();
        _runnerThread = null;
      }
      else
      {
        // The queue is cleared and the thread field nulled before _stopping is set, so the worker
        // exits on its next wake without draining.
        Clear(context);

        _runnerThread = null;

        _stopping = true;
        _eventHandle.Set();
      }
    }
  }

  private void Run()
  {
    try
    {
      // fireStop records that something ran since the last stopped event. That event is raised at
      // the loop top only at count 0, so draining A and then B raises it once.
      bool fireStop = false;
      while (true)
      {
        if ((fireStop) && (_stoppedEventHandler != null) && (_count == 0))
        {
          fireStop = false;
          EventRaiser.Raise<RunnerStateEventArgs>(_stoppedEventHandler, this, new RunnerStateEventArgs(this, false));
        }

        if (!_eventHandle.WaitOne())
        {
          break;
        }

        // Exits when stopping with no thread field, as after a non-disposing stop, or when
        // stopping with nothing left to run.
        if (((_stopping) && ((_runnerThread == null))) ||
             ((_stopping) && (_count == 0)))
        {
          break;
        }

        IRecordNode next = GetNextTask();
        if (next != null)
        {
          // A node that is still executing and is the recorded current one is left alone while the
          // loop waits for its finished signal.
          if (next.IsExecuting)
          {
            if (next != _current)
            {
              ExecuteTask(next);
              fireStop = true;
            }

            continue;
          }

          // Nodes that finish inside Execute are released and the next one fetched at once. The
          // first node still executing stays current and ends this inner loop.
          while (next != null)
          {
            ExecuteTask(next);
            fireStop = true;

            if (next.IsExecuting)
            {
              break;
            }

            Release(next);
            next = GetNextTask();
          }

          if (next == null)
          {
            _current = null;
          }
        }
      }

      // Stopped is raised with true only when the loop ended while a stop was requested.
      if (_stoppedEventHandler != null)
      {
        if (_stopping)
        {
          EventRaiser.Raise<RunnerStateEventArgs>(_stoppedEventHandler, this, new RunnerStateEventArgs(this, true));
        }
      }
    }
    catch (ThreadAbortException)
    {
    }
  }

  private IRecordNode GetNextTask()
  {
    System.Threading.Monitor.Enter(_syncObject);
    try
    {
      if (_current != null)
      {
        return (_current);
      }

      if (_toDispatch.Count > 0)
      {
        return (_toDispatch[0]);
      }
    }
    finally
    {
      System.Threading.Monitor.Exit(_syncObject);
    }
    return (null);
  }

  private void ExecuteTask(IRecordNode task)
  {
    try
    {
      // _current is set before Execute so that Release can recognise the node; an unhandled
      // failure is rethrown and leaves Run.
      _current = task;
      task.Execute(this);
    }
    catch (Exception exc)
    {
      var failure = new OperationFailure(this, task, exc);
      EventRaiser.Raise<OperationFailure>(_taskErrorEventHandler, this, failure);

      if (!failure.IsHandled())
      {
        throw;
      }
    }
  }

  /// <summary>
  /// May run on whatever thread raises StateChanged; releasing and then signalling lets the worker
  /// move on to the next node.
  /// </summary>
  private void OnTaskStateChanged(object sender, TaskStatusEventArgs e)
  {
    if (e.IsFinished())
    {
      Release(e.GetState());

      _eventHandle.Set();
    }
  }
}

/// <summary>
/// Event data naming a runner, which must not be null, and the running flag supplied by the caller.
/// </summary>
internal class RunnerStateEventArgs : System.EventArgs
{
  private IListManager _runner;
  private bool _isRunning;

  public RunnerStateEventArgs(IListManager runner, bool isRunning)
  {
    if (runner == null)
    {
      throw new ArgumentNullException(StringTable2.Get(-582800657));
    }

    SetRunner(runner);
    SetIsRunning(isRunning);
  }

  public IListManager Runner()
  {
    return _runner;
  }

  private void SetRunner(IListManager value)
  {
    _runner = value;
  }

  public bool IsRunning()
  {
    return _isRunning;
  }

  private void SetIsRunning(bool value)
  {
    _isRunning = value;
  }
}
