/*
 * Identifies a leaderboard query by period, audience and ordering, and writes that query into a
 * command session as nested scopes. The constructor passes its name twice to the base. Equality
 * and hashing compare only the three enum fields, so two keys with different names but the same
 * settings are equal. WriteContent opens four nested scopes and fills the innermost one through
 * writeSearchParameters, which emits a named value only for the non-default settings.
 * WriteDefinition always throws.
 */
using System;

internal sealed class CompositeKey : AuthenticatorBase, IEquatable<CompositeKey>
{
    private LeaderboardId _kind;
    private QueryOptions _scope;
    private QueryOrder _mode;

    internal CompositeKey(string name, LeaderboardId kind, QueryOrder mode, QueryOptions scope) : base(name, name)
    {
        setKind(kind);
        setScope(scope);
        setMode(mode);
    }

    public LeaderboardId GetKind()
    {
        return _kind;
    }

    private void setKind(LeaderboardId kind)
    {
        _kind = kind;
    }

    public QueryOptions GetScope()
    {
        return _scope;
    }

    private void setScope(QueryOptions scope)
    {
        _scope = scope;
    }

    public QueryOrder GetMode()
    {
        return _mode;
    }

    private void setMode(QueryOrder mode)
    {
        _mode = mode;
    }

    /// <summary>
    /// True for all-time, everyone and no ordering. This is the only combination for which
    /// writeSearchParameters writes nothing.
    /// </summary>
    internal bool IsDefault()
    {
        return GetKind() == LeaderboardId.AllTime && GetScope() == QueryOptions.Everyone && GetMode() == QueryOrder.None;
    }

    internal override void WriteDefinition(ICommandSession context)
    {
        // A key can be written only through WriteContent.
        throw new InvalidOperationException(StringTable2.GetString(-582780134));
    }

    internal override void WriteContent(ICommandSession context, Session session)
    {
        // The session supplies the user identifier for buddy scope and the nickname for user-value
        // ordering. It is required even when neither of these settings is used.
        if (session == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582808478));
        }
        // Each Bind returns a disposable scope, and the using blocks close them innermost first.
        // The name sits in the outer scope and the search parameters end up four levels deep.
        using (context.Bind())
        {
            context.BindNamed(StringTable2.GetString(-582804685), GetName());
            context.UnbindNamed(StringTable2.GetString(-582809266));
            using (context.Bind())
            {
                context.UnbindNamed(StringTable2.GetString(-582780175));
                using (context.Bind())
                {
                    context.UnbindNamed(StringTable2.GetString(-582780222));
                    using (context.Bind())
                    {
                        writeSearchParameters(context, session);
                    }
                }
            }
        }
    }

    private void writeSearchParameters(ICommandSession context, Session session)
    {
        // Weekly, monthly, yearly and daily each bind the same key with a value specific to the
        // period. All-time adds nothing, and any other enum value throws.
        switch (GetKind())
        {
            case LeaderboardId.Weekly:
                context.BindNamed(StringTable2.GetString(-582780205), StringTable2.GetString(-582780249));
                break;
            case LeaderboardId.Monthly:
                context.BindNamed(StringTable2.GetString(-582780205), StringTable2.GetString(-582780233));
                break;
            case LeaderboardId.Yearly:
                context.BindNamed(StringTable2.GetString(-582780205), StringTable2.GetString(-582780284));
                break;
            case LeaderboardId.Daily:
                context.BindNamed(StringTable2.GetString(-582780205), StringTable2.GetString(-582803563));
                break;
            case LeaderboardId.AllTime:
                break;
            default:
                throw new InvalidOperationException(StringTable2.GetString(-582780258));
        }

        // Buddy scope filters by the session user's identifier, and everyone adds nothing. Any
        // other value throws.
        switch (GetScope())
        {
            case QueryOptions.Buddies:
                context.BindNamed(StringTable2.GetString(-582780343), session.GetUser().GetIdentifier());
                break;
            case QueryOptions.Everyone:
                break;
            default:
                throw new InvalidOperationException(StringTable2.GetString(-582780324));
        }

        // Both ordering modes open the same named sub-scope and bind the same key. They differ
        // only in the value: a fixed string, or the session user's nickname.
        switch (GetMode())
        {
            case QueryOrder.FixedValue:
                using (context.Bind(StringTable2.GetString(-582780403)))
                {
                    context.BindNamed(StringTable2.GetString(-582780392), StringTable2.GetString(-582780438));
                }
                break;
            case QueryOrder.UserValue:
                using (context.Bind(StringTable2.GetString(-582780403)))
                {
                    context.BindNamed(StringTable2.GetString(-582780392), session.GetUser().GetNickname());
                }
                break;
            case QueryOrder.None:
                break;
            default:
                throw new InvalidOperationException(StringTable2.GetString(-582780463));
        }
    }

    public override bool Equals(object obj)
    {
        // Null and objects of other types compare unequal; anything else goes to the typed
        // overload.
        CompositeKey other = obj as CompositeKey;
        if (other == null)
        {
            return false;
        }
        return Equals(other);
    }

    /// <summary>
    /// The hash comes from the three fields used by Equals.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked arithmetic lets the products wrap instead of throwing. For example, field
            // hash codes 1, 2 and 3 give (1*31+2)*31+3 = 1026.
            return (GetKind().GetHashCode() * 31 + GetScope().GetHashCode()) * 31 + GetMode().GetHashCode();
        }
    }

    public bool Equals(CompositeKey other)
    {
        if (other == null)
        {
            return false;
        }
        // The name is ignored, which matches GetHashCode.
        return GetKind() == other.GetKind() && GetScope() == other.GetScope() && GetMode() == other.GetMode();
    }
}
