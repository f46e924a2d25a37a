/*
 * Provides one shared IIdentity whose __n71f77260923dabcae2a9b24d check returns true and whose
 * __n2c7cb0a2f44687add4f29907 overloads both throw InvalidOperationException.
 */
using System;

internal sealed class AllowAllPolicy : NamedObject, IIdentity {
    private static AllowAllPolicy instance;

    /// <summary>
    /// The constructor is private, so GetInstance is the only way to obtain one, and later calls
    /// return the first instance.
    /// </summary>
    private AllowAllPolicy() : base(StringTable2.art(-582786506)) {
    }

    public static IIdentity GetInstance() {
        if (instance == null) {
            instance = new AllowAllPolicy();
        }

        return instance;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool __n71f77260923dabcae2a9b24d() {
        return true;
    }

    internal override void __n2c7cb0a2f44687add4f29907(ICommandSession session) {
        throw new InvalidOperationException(StringTable2.art(-582788020));
    }

    internal override void __n2c7cb0a2f44687add4f29907(IValueBag bag) {
        throw new InvalidOperationException(StringTable2.art(-582788020));
    }
}
