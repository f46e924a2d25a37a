/*
 * Authentication task that fails its prerequisites when no named endpoint exists. Otherwise it
 * sends the endpoint key, the endpoint identifier and a fixed value inside a nested object in the
 * request body.
 */
using System.Security;
using System.Security.Cryptography;

internal sealed class RequiredTask : AuthenticationTask
{

    public RequiredTask(PackageInfo requestController,
              DeviceInfo user,
              IConnectionChannel delegate_)
        : base(requestController, user, delegate_)
    {
        this.SetIdentifier(StringTable2.art(-582786427));
    }

    protected override StepResult CheckPrerequisites()
    {
        // Returning failure here skips the base checks, so only a present, named endpoint reaches
        // them.
        if (this.GetEndpoint() == null || !this.GetEndpoint().HasName())
        {
            return StepResult.FinishWithFailure;
        }

        return base.CheckPrerequisites();
    }

    protected override void WriteCustomData(ICommandSession writer)
    {
        using (((IParameterBinder)writer).Bind())
        {
            // The three values go inside a named scope nested in the outer one, and both scopes
            // close on exit even if a bind throws.
            using (((IParameterBinder)writer).Bind(StringTable2.art(-582807829)))
            {
                ((IKeyedBinder)writer).BindNamed(StringTable2.art(-582797173), this.GetEndpoint().GetKey());
                ((IKeyedBinder)writer).BindNamed(StringTable2.art(-582809501), this.GetEndpoint().GetIdentifier());
                ((IKeyedBinder)writer).BindNamed(StringTable2.art(-582808960), StringTable2.art(-582807583));
            }
        }
    }
}
