/*
 * Collection-item task that identifies its subject by an authentication hash instead of a user. It
 * uses the protected base constructor, so no target checks run, and configures with a null target
 * on the inverted path. Its request body carries only the hash.
 */
using System;

internal sealed class NamedTask : CollectionItemTask
{

    private string authenticationHash;

    public NamedTask(PackageInfo requestController,
              UserModel device,
              string deviceAuthenticationHash,
              UserModel[] linkedUsers,
              IConnectionChannel delegate_)
        : base(device, delegate_)
    {
        // Both null and empty hashes are rejected with ArgumentNullException.
        if (string.IsNullOrEmpty(deviceAuthenticationHash))
        {
            throw new ArgumentNullException(StringTable2.art(-582786534));
        }

        this.SetName2(deviceAuthenticationHash);

        // newUser false makes the task inverted, so PrepareRequest takes the branch that does not
        // read the null target.
        this.Configure(requestController, null, false, linkedUsers);
    }

    public string GetName2()
    {
        return this.authenticationHash;
    }

    private void SetName2(string value)
    {
        this.authenticationHash = value;
    }

    /// <summary>
    /// Replaces the base body entirely, so the target key is never written.
    /// </summary>
    protected override void WriteCustomData(ICommandSession writer)
    {
        using (((IParameterBinder)writer).Bind())
        {
            ((IKeyedBinder)writer).BindNamed(StringTable2.art(-582786583), this.GetName2());
        }
    }
}
