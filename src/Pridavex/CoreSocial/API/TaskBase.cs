/*
 * Base for tasks that form a tree of record nodes and report their state changes. A task starts
 * Waiting and subclasses supply Execute. Cancel2, the only transition in this class, moves the
 * task to FinishedWithCancel and raises StateChanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class TaskBase : IRecordNode
{
    private JobState state;
    private IList<IRecordNode> children;
    private EventHandler<TaskStatusEventArgs> stateChanged;
    private IRecordNode parent;
    private object tag;

    public abstract void Execute(IListManager manager);

    public TaskBase()
    {
        this.state = JobState.Waiting;
    }
    
    public event EventHandler<TaskStatusEventArgs> StateChanged
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { this.stateChanged = (EventHandler<TaskStatusEventArgs>) Delegate.Combine(this.stateChanged, value); }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { this.stateChanged = (EventHandler<TaskStatusEventArgs>) Delegate.Remove(this.stateChanged, value); }
    }   
    
    public bool CanCancel
    {
        get { return false; }
    }

    public JobState State
    {
        get { return this.state; }
    }
    
    /// <summary>
    /// Only a real change raises the event, so repeated Cancel2 calls notify once. The handler list
    /// is read before the state is written, and handlers run synchronously on the caller's thread
    /// after the new state is in place.
    /// </summary>
    private void SetState(JobState value)
    {
        if (this.state != value)
        {
            EventHandler<TaskStatusEventArgs> handler = this.stateChanged;
            this.state = value;
            if (handler != null)
            {
                handler(this, new TaskStatusEventArgs(this));
            }
        }
    }
    
    public string StateName
    {
        get { return this.State.ToString(); }
    }
    
    public IRecordNode Parent
    {
        get { return this.parent; }
        set { this.parent = value; }
    }
    
    public string Name
    {
        // Uses the runtime type name, so an ActionTask instance reports ActionTask.
        get { return this.GetType().Name; }
    }
    
    public object Tag
    {
        get { return this.tag; }
    }

    public void SetTag(object value)
    {
        this.tag = value;
    }
    
    public IEnumerable<IRecordNode> Children
    {
        // Null until the first AddChild, so callers must check before enumerating.
        get { return this.children; }
    }
    
    public void AddChild(IRecordNode child)
    {
        if (child == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582800492));
        }
        if (this.children == null)
        {
            this.children = new List<IRecordNode>();
        }
        // A child already in the list is ignored; otherwise it is re-parented to this task before
        // being added.
        if (!this.children.Contains(child))
        {
            child.Parent = this;
            this.children.Add(child);
        }
    }
    
    public void RemoveChild(IRecordNode child)
    {
        if (child == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582800492));
        }
        if (this.children != null)
        {
            // Removal leaves the child's Parent unchanged.
            this.children.Remove(child);
        }
    }
    
    public void Cancel2(object state)
    {        
        this.SetState(JobState.FinishedWithCancel);
    }
}
