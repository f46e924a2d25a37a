/*
 * A response message that carries a FlagSet. Reading ORs the decoded value of each item under one
 * key into the set. Writing emits one encoded string per flag inside a sequence.
 */
using System;

internal sealed class FlagSetNode : ResponseMessage
{
    private FlagSet flags;

    public FlagSetNode(IValueBag value)
        : base(value)
    {
    }

    public FlagSet GetFlags()
    {
        return flags;
    }

    public void SetFlags(FlagSet value)
    {
        flags = value;
    }

    protected override void ReadFlags(IValueBag value)
    {
        // Resetting first means a response without the key yields an empty set rather than keeping
        // earlier flags.
        SetFlags(default(FlagSet));
        if (value.HasKey(StringTable2.Get(-582798475)))
        {
            IValueBag node = value.Get(StringTable2.Get(-582798475));
            if (node == null)
            {
                throw new MissingMemberException(StringTable2.Get(-582798722));
            }
            // The node must report IsReadOnly() or reading fails with a FormatException.
            if (!node.IsReadOnly())
            {
                throw new FormatException(StringTable2.Get(-582798807));
            }
            foreach (IValueBag current in node.Items())
            {
                // Each item adds its decoded flags to the set with OR, so duplicate items do not
                // change the result.
                SetFlags(GetFlags() | FlagCodec.Decode(current.AsString()));
            }
        }
    }

    protected override void WriteFlags(ICommandSession value)
    {
        // The key is written, then the transaction is committed, then the values are bound and the
        // sequence is closed, in that order.
        value.UnbindNamed(StringTable2.Get(-582798475));
        value.CommitTransaction();
        foreach (string current in FlagCodec.Encode(GetFlags()))
        {
            value.BindValue(current);
        }
        value.EndSequence();
    }
}
