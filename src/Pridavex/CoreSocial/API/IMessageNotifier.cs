/*
 * Message notifier that sends, resends, reads and deletes messages given as ResourceEntry, and
 * reports received, sent, failed and read events to registered handlers. Each event has an Add and
 * a Remove method taking EventHandler<ContextArgs<IMessageNotifier>>. Message-received has a
 * second pair that takes EventHandler<ContentBinding>. ReadMessageText is the only operation that
 * returns a value.
 */
using System;


internal interface IMessageNotifier : INotifier
{
	/// <summary>
	/// This pair and the ContentBinding pair below share names, so the delegate's argument type
	/// decides which overload a call reaches.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddMessageReceivedHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveMessageReceivedHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddMessageSentHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveMessageSentHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddMessageFailedHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveMessageFailedHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	/// <summary>
	/// Overloads the received pair by handler type; a handler taking ContentBinding binds here, not
	/// to the ContextArgs pair above.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddMessageReceivedHandler(System.EventHandler<ContentBinding> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveMessageReceivedHandler(System.EventHandler<ContentBinding> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddMessageReadHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveMessageReadHandler(System.EventHandler<ContextArgs<IMessageNotifier>> handler);

	/// <summary>
	/// Returns text as a string and takes no entry, unlike ReadMessage.
	/// </summary>
	string ReadMessageText();

	void SendMessage(ResourceEntry entry);

	/// <summary>
	/// Same as SendMessage(entry) but with explicit text.
	/// </summary>
	void SendMessage(ResourceEntry entry, string text);

	void ReadMessage(ResourceEntry entry);

	void ResendMessage(ResourceEntry entry);

	void DeleteMessage(ResourceEntry entry);
}
