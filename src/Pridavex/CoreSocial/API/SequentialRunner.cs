/*
 * Runs record nodes one at a time, in queue order, on whichever thread calls in. Enqueue places a
 * node's children ahead of the node and subscribes to each node's state changes. When a node
 * reports that it has finished, it is removed and the next queued node is executed. Nothing runs
 * until Start sets the running flag, and StopWithReason empties the queue and cancels its
 * contents.
 */
using System;
using System.Collections.Generic;

internal sealed class SequentialRunner : IListManager
{
  private readonly List<IRecordNode> _toDispatch;
  private bool _running;
  private int _count;
  private IRecordNode _current;
  private System.EventHandler<ItemEventArgs> _dispatchedEventHandler;
  private System.EventHandler<RunnerStateEventArgs> _stoppedEventHandler;
  private System.EventHandler<OperationFailure> _taskErrorEventHandler;
  private string _name;

  public SequentialRunner(string name)
  {
    _toDispatch = new List<IRecordNode>();
    SetName(name);
  }

  /// <summary>
  /// The three SubscribeFailed overloads attach, by argument type, to the enqueue, stopped and
  /// error events, and the matching UnsubscribeFailed overloads detach them.
  /// </summary>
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

  /// <summary>
  /// Dispatching right after enqueueing starts the node at once only when the runner is running and
  /// the queue head is still queued.
  /// </summary>
  public void AddItem(IRecordNode task)
  {
    Enqueue(task);
    DispatchNext();
  }

  private void Enqueue(IRecordNode task)
  {
    // Each child must point back to this node as its parent, or ArgumentOutOfRangeException is
    // thrown with any earlier siblings left queued. For parent P with children A and B, the queue
    // becomes A, B, P.
    if (task.Children != null)
    {    // handle sub tasks
      foreach (var subTask in task.Children)
      {
        if (subTask.Parent != task)
        {
          throw new ArgumentOutOfRangeException(StringTable2.Get(-582800492), StringTable2.Get(-582800529));
        }

        Enqueue(subTask);
      }
    }

    task.StateChanged += new EventHandler<TaskStatusEventArgs>(OnTaskStateChanged);

    _toDispatch.Add(task);
    _count = _toDispatch.Count;

    // Raised once for every node, children included.
    EventRaiser.Raise<ItemEventArgs>(_dispatchedEventHandler, this, new ItemEventArgs(this, task));
  }

  public void AddAction(Action<IListManager> method)
  {
    AddItem(new ActionTask(method));
  }

  public void AddRange(IEnumerable<IRecordNode> tasks)
  {
    foreach (var task in tasks)
    {
      AddItem(task);
    }
  }

  /// <summary>
  /// Cancels Current; when there is no current node, PostItem throws ArgumentNullException.
  /// </summary>
  public void Post(object context)
  {
    PostItem(Current, context);
  }

  public void PostItem(IRecordNode task, object context)
  {
    if (task == null)
    {
      throw new ArgumentNullException(StringTable2.Get(-582800492));
    }

    // The node is cancelled and removed, but the next node is not dispatched here.
    task.Cancel2(context);

    Remove(task);
  }

  public void Clear(object context)
  {
    var currentTasks = _toDispatch.ToArray();
    _toDispatch.Clear();
    _count = 0;
    _current = null;

    if (currentTasks.Length > 0)
    {
      // Handlers are detached before cancelling so a finished state raised by Cancel2 cannot
      // re-enter Remove and DispatchNext. Nodes are cancelled last-queued first.
      for (var i = currentTasks.Length - 1; i >= 0; i--)
      {
        var task = currentTasks[i];
        task.StateChanged -= OnTaskStateChanged;

        task.Cancel2(context);
      }

      // Raised only when something was cleared. The flag is the negation of _running, so after
      // StopWithReason it is true.
      EventRaiser.Raise<RunnerStateEventArgs>(_stoppedEventHandler, this, new RunnerStateEventArgs(this, !_running));
    }
  }

  public void Start()
  {
    _running = true;
    DispatchNext();
  }

  public void Stop(bool dispose)
  {
    StopWithReason(dispose, null);
  }

  public void StopWithReason(bool dispose, object context)
  {
    _running = false;

    Clear(context);
  }

  public string Name
  {
    get { return _name; }
  }

  private void SetName(string value)
  {
    _name = value;
  }

  public bool IsRunning
  {
    get { return _running; }
  }

  public IRecordNode Current
  {
    get { return _current; }
  }

  public IEnumerable<IRecordNode> Pending
  {
    get { return _toDispatch.ToArray(); }
  }

  public int Count
  {
    get { return _count; }
  }

  private void DispatchNext()
  {
    if (!_running)
    {
      return;
    }

    // Only a head still in the Queued state is executed, so a call while the head is running does
    // nothing.
    if (_toDispatch.Count > 0)
    {
      var task = _toDispatch[0];
      if (task.State == TaskState.Queued)
      {
        ExecuteTask(task);
      }
    }
    else if (_current != null)
    {
      // A queue that empties after a run clears Current and raises the stopped event once,
      // reporting false.
      _current = null;

      EventRaiser.Raise<RunnerStateEventArgs>(_stoppedEventHandler, this, new RunnerStateEventArgs(this, !_running));
    }
  }

  private void ExecuteTask(IRecordNode task)
  {
    try
    {
      // Current is set before Execute so it is visible during the run. A failure is offered to the
      // error handlers and rethrown unless one of them marks it handled.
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

  private void OnTaskStateChanged(object sender, TaskStatusEventArgs e)
  {
    if (e.IsFinished())
    {
      // When a node finishes inside its own Execute, the next node starts from within that call,
      // so chains of synchronous nodes nest on the stack.
      Remove(e.GetState());
      DispatchNext();
    }
  }

  private void Remove(IRecordNode task)
  {
    task.StateChanged -= OnTaskStateChanged;
    _toDispatch.Remove(task);
    _count = _toDispatch.Count;
  }
}
