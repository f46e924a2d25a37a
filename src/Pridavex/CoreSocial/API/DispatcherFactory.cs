/*
 * Returns a new ImmediateDispatcher, which runs posted callbacks at once.
 */
using Pridavex.CoreSocial.API;

internal static class DispatcherFactory
{
    public static IDispatcher CreateDispatcher()
    {
        return new ImmediateDispatcher();
    }
}
