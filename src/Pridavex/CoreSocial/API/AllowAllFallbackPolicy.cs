/*
 * Provides one shared IIdentity whose __n71f77260923dabcae2a9b24d check returns true and which
 * refuses both __n2c7cb0a2f44687add4f29907 overloads. GetInstance creates it on first call and
 * returns that same object afterwards.
 */
using System;

internal sealed class AllowAllFallbackPolicy : NamedObject, IIdentity {
    private static AllowAllFallbackPolicy instance;

    private AllowAllFallbackPolicy() : base(StringTable2.art(-582795436)) {
    }

    public static IIdentity GetInstance() {
        if (instance == null) {
            instance = new AllowAllFallbackPolicy();
        }

        return instance;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool __n71f77260923dabcae2a9b24d() {
        return true;
    }

    /// <summary>
    /// Both overloads throw InvalidOperationException with the same message, so this identity is
    /// never read from a session or bag.
    /// </summary>
    internal override void __n2c7cb0a2f44687add4f29907(ICommandSession session) {
        throw new InvalidOperationException(StringTable2.art(-582788020));
    }

    internal override void __n2c7cb0a2f44687add4f29907(IValueBag bag) {
        throw new InvalidOperationException(StringTable2.art(-582788020));
    }
}
