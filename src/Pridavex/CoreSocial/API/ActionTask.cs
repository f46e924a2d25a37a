/*
 * Wraps a delegate as a task: construction rejects a null delegate, and Execute just invokes the
 * delegate with the manager it receives.
 */
using System;

internal sealed class ActionTask : TaskBase
{
    private readonly Action<IListManager> action;
    
    public ActionTask(Action<IListManager> action)
    {
        if (action == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582800501));
        }
        this.action = action;
    }
    
    public override void Execute(IListManager manager)
    {
        action(manager);
    }
}
