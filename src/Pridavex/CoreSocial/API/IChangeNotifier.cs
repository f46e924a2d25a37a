/*
 * Navigation contract: handlers subscribe to and unsubscribe from Navigated events, Navigate takes
 * a string target, and CurrentTarget returns an object.
 */
using System;
using System.Runtime.CompilerServices;
internal interface IChangeNotifier
{
	[MethodImpl(MethodImplOptions.Synchronized)]
	void AddNavigatedHandler(EventHandler<NavigationEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void RemoveNavigatedHandler(EventHandler<NavigationEventArgs> handler);

	void Navigate(string target);

	object CurrentTarget();
}
