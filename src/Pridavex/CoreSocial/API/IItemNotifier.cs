/*
 * Notifier that looks up ResourceEntry items by name and adds items from an ItemSource, optionally
 * with a name, tags and a RequirementMode.
 */
using System;
using System.Collections.Generic;


[System.Reflection.DefaultMemberAttribute("Item")]
internal interface IItemNotifier : INotifier, IDisposableState
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddItemChangedHandler(System.EventHandler<ContextArgs<IItemNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveItemChangedHandler(System.EventHandler<ContextArgs<IItemNotifier>> handler);

	ResourceEntry GetItem(string name);

	/// <summary>
	/// Differs from GetItem(name) only by the create flag.
	/// </summary>
	ResourceEntry GetItem(string name, bool create);

	void AddItem(ItemSource source);

	void AddItem(ItemSource source, string name);

	/// <summary>
	/// Tags can be any IEnumerable&lt;string&gt;, such as a list or an array.
	/// </summary>
	void AddItem(ItemSource source, string name, IEnumerable<string> tags, RequirementMode mode);
}
