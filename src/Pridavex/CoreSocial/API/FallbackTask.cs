/*
 * Authentication task that picks a fallback device: the given action device when it matches the
 * user's identifier, otherwise the user. CheckPrerequisites can finish early by storing the
 * fallback as credentials, when the fallback is named and the context is not yet authenticated.
 * Otherwise PrepareRequest sets the identifier according to whether the fallback is named.
 * WriteCustomData unbinds one key and then serializes the fallback.
 */
using System;

internal sealed class FallbackTask : AuthenticationTask
{

    private DeviceInfo dr_user;

    public FallbackTask(PackageInfo requestController,
              DeviceInfo user,
              DeviceInfo actionUser,
              IConnectionChannel delegate_)
        : base(requestController, user, delegate_)
    {
        if (user == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807829));
        }

        // A non-null action device must match the user's identifier, otherwise the constructor
        // throws.
        if (actionUser != null && !actionUser.MatchesIdentifier(user.GetIdentifier()))
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582778953));
        }

        this.SetFallback((actionUser != null) ? actionUser : user);
    }

    /// <summary>
    /// An active stored device is replaced by the executor context's default device on every read,
    /// so the result follows the context.
    /// </summary>
    public DeviceInfo GetFallback()
    {
        if (this.dr_user != null && this.dr_user.IsActive())
        {
            return this.GetExecutor().GetContext().GetDefaultDevice();
        }

        return this.dr_user;
    }

    private void SetFallback(DeviceInfo value)
    {
        this.dr_user = value;
    }

    /// <summary>
    /// Empty override, so the base finish handling does not run for this task.
    /// </summary>
    protected override void OnFinished(object target, TaskStatusEventArgs context)
    {
    }

    protected override void PrepareRequest()
    {
        // Base preparation runs first, so the identifier set after it takes precedence.
        base.PrepareRequest();

        this.SetIdentifier((!this.GetFallback().HasName()) ? StringTable2.art(-582783974) : StringTable2.art(-582786427));
    }

    protected override StepResult CheckPrerequisites()
    {
        if (this.GetFallback().HasName() && !this.GetExecutor().GetContext().IsAuthenticated())
        {
            this.SetCredentials(this.GetFallback());

            return StepResult.FinishWithSuccess;
        }

        return base.CheckPrerequisites();
    }

    protected override void WriteCustomData(ICommandSession writer)
    {
        using (((IParameterBinder)writer).Bind())
        {
            ((IKeyedBinder)writer).UnbindNamed(StringTable2.art(-582807829));
            this.GetFallback().Serialize(writer);
        }
    }
}
