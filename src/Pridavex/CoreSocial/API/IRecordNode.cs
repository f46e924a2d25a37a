/*
 * Tree node contract with explicit add_/remove_StateChanged, set_Parent and get_Name methods,
 * adding and removing children, Execute against an IListManager, and Cancel2 taking a reason.
 */
using System;
using System.Runtime.CompilerServices;
internal interface IRecordNode
{
	[MethodImpl(MethodImplOptions.Synchronized)]
	void add_StateChanged(EventHandler<TaskStatusEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void remove_StateChanged(EventHandler<TaskStatusEventArgs> handler);

	void set_Parent(IRecordNode parent);

	string get_Name();

	void SetTag(object tag);

	void AddChild(IRecordNode child);

	void RemoveChild(IRecordNode child);

	void Execute(IListManager manager);

	void Cancel2(object reason);
}
