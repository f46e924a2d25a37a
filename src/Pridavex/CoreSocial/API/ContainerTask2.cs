/*
 * A TargetedTask that always passes blocking false to the base. It names the request from the
 * session key, sends the source package key, and finishes successfully on any handled response
 * without reading the body.
 */
using System;

internal sealed class ContainerTask2 : TargetedTask
{
    public ContainerTask2(PackageInfo requestController,
              UserModel device,
              IConnectionChannel delegate_)
        : base(requestController, device, false, delegate_)
    {
        // The device is checked only after the base constructor has already run with it.
        if (device == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582795436));
        }

        if (requestController == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807146));
        }

        if (!requestController.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582807146));
        }

        // Replaces the identifier that the base constructor set.
        this.SetIdentifier(StringTable2.art(-582783974));
    }

    protected override void PrepareRequest()
    {
        this.SetName(StringTable2.art(-582786049) + this.GetSession().GetKey() + StringTable2.art(-582786770));
    }

    protected override void WriteCustomData(ICommandSession writer)
    {
        using (((IParameterBinder)writer).Bind())
        {
            ((IKeyedBinder)writer).BindNamed(StringTable2.art(-582807139), this.GetSource().GetKey());
        }
    }

    /// <summary>
    /// Overrides the base handler, so no package is parsed from the response into the target.
    /// </summary>
    protected override void HandleCustomResponse(ResponseMessage result)
    {
        this.SetState(JobState.FinishedWithSuccess);
    }
}
