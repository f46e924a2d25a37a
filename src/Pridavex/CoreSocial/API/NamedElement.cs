/*
 * An Element whose name is a fixed string-table value, whose label is a required non-empty path,
 * and which also carries a FlagSet target. Its WriteExtra binds that target under the "user" key,
 * between the two child handlers.
 */
using System;
using Pridavex.CoreSocial.API;

internal sealed class NamedElement : Element
{
    public NamedElement(string path, FlagSet user, IMessageHandler element, IMessageHandler errorElement)
        : base(StringTable2.art(-582798338), element, errorElement)
    {
        // Precondition(s)
        if (string.IsNullOrEmpty(path))
        {
            throw new ArgumentException("relatedIdentifier", "parameter must not be empty");
        }

        SetLabel(path);
        SetTarget(user);
    }

    public FlagSet GetTarget()
    {
        return target;
    }

    private void SetTarget(FlagSet value)
    {
        target = value;
    }

    protected override void WriteExtra(ICommandSession builder)
    {
        ((IKeyedBinder)builder).BindNamed("user", FlagCodec.ui(GetTarget()));
    }

    private FlagSet target;
}
