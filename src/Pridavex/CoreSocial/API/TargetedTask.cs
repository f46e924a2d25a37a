/*
 * Request task tied to a named source package. It names the request from the source key, writes a
 * null body and begins a transaction. On response it reads a package from the body into the
 * target, then finishes successfully. The blocking flag is stored as the inverted flag and can be
 * changed later through SetInverted.
 */
using System;

internal class TargetedTask : RequestBase
{

    private PackageInfo source;
    private PackageInfo target;
    private bool inverted;

    public TargetedTask(PackageInfo relationshipController,
              UserModel user,
              bool blocking,
              IConnectionChannel delegate_)
        : base(user, delegate_)
    {
        // Null and unnamed packages are rejected before anything is stored.
        if (relationshipController == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807146));
        }

        if (!relationshipController.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582807146));
        }

        this.SetSource(relationshipController);
        this.SetInverted(blocking);

        // Subclasses may overwrite this identifier after the base constructor returns.
        this.SetIdentifier(StringTable2.art(-582786823));
    }

    public PackageInfo GetSource()
    {
        return this.source;
    }

    private void SetSource(PackageInfo value)
    {
        this.source = value;
    }

    public PackageInfo GetTarget()
    {
        return this.target;
    }

    private void SetTarget(PackageInfo value)
    {
        this.target = value;
    }

    public bool IsInverted()
    {
        return this.inverted;
    }

    public void SetInverted(bool value)
    {
        this.inverted = value;
    }

    protected override void PrepareRequest()
    {
        this.SetName(StringTable2.art(-582783845) + this.GetSource().GetKey());
    }

    protected override void WriteCustomData(ICommandSession writer)
    {
        writer.WriteNull();
        writer.BeginTransaction();
    }

    /// <summary>
    /// The target stays null when the body is missing or lacks the key; the task still finishes
    /// with success.
    /// </summary>
    protected override void HandleCustomResponse(ResponseMessage result)
    {
        IValueBag target = result.GetBody();

        if (target != null && target.ContainsKey(StringTable2.art(-582807146)))
        {
            this.SetTarget(new PackageInfo(target.GetValue(StringTable2.art(-582807146))));
        }

        this.SetState(JobState.FinishedWithSuccess);
    }
}
