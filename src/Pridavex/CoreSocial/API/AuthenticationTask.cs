using System;
using System.Security;

/// <summary>
/// Registers the device: the request needs a device with an identifier and an OS name, and on
/// success holds the device the server returned.
/// </summary>
internal class AuthenticationTask : RequestBase
{
    private PackageInfo _connection;
    private DeviceInfo _credentials;

    public AuthenticationTask(PackageInfo package, DeviceInfo device, IConnectionChannel channel) : base((UserModel)null, channel)
    {
        // All three checks throw the same exception type and message, so a caller cannot tell from
        // it which one failed.
        if (device == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582807829));
        }

        if (!device.HasIdentifier())
        {
            throw new ArgumentNullException(StringTable2.GetString(-582807829));
        }

        if (!device.HasOsName())
        {
            throw new ArgumentNullException(StringTable2.GetString(-582807829));
        }

        SetEndpoint(device);
        SetConnection(package);
    }

    public PackageInfo GetConnection()
    {
        return _connection;
    }

    private void SetConnection(PackageInfo package)
    {
        _connection = package;
    }

    public DeviceInfo GetCredentials()
    {
        return _credentials;
    }

    protected void SetCredentials(DeviceInfo device)
    {
        _credentials = device;
    }

    protected override void PrepareRequest()
    {
        // The name takes the package id only when a package with a name was given; otherwise a
        // fixed name is used.
        SetName(GetConnection() != null && GetConnection().HasName()
            ? StringTable2.GetString(-582783845) + GetConnection().GetId() + StringTable2.GetString(-582786440)
            : StringTable2.GetString(-582786458));
    }

    /// <summary>
    /// Fills in model and user name when they are missing; a SecurityException while resolving
    /// gives a different error code from any other failure.
    /// </summary>
    internal static bool TryAuthenticate(DeviceInfo device, out ApiError error)
    {
        try
        {
            if (!device.HasModel())
            {
                device.ResolveModel();
            }

            if (!device.HasUserName())
            {
                device.ResolveUserName();
            }
        }
        catch (SecurityException securityException)
        {
            error = new ApiError(StringTable2.GetString(-582786486), ResultCode.AuthenticationError, ErrorCode.WizardIncomplete, securityException);
            return false;
        }
        catch (Exception exception)
        {
            error = new ApiError(StringTable2.GetString(-582786486), ResultCode.AuthenticationError, ErrorCode.MandatoryParamMissing, exception);
            return false;
        }

        error = null;
        return true;
    }

    protected override StepResult CheckPrerequisites()
    {
        ApiError error;
        if (!TryAuthenticate(GetEndpoint(), out error))
        {
            SetError(error);
            return StepResult.FinishWithFailure;
        }

        return base.CheckPrerequisites();
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder)session).Bind())
        {
            ((IKeyedBinder)session).BindNamed(StringTable2.GetString(-582809501), GetEndpoint().GetIdentifier());
            ((IKeyedBinder)session).BindNamed(StringTable2.GetString(-582786506), GetEndpoint().GetOsName());
        }
    }

    protected override void HandleCustomResponse(ResponseMessage response)
    {
        // The new device is built from the sent device, the body value, the first header value and
        // the sent device's active flag.
        var device = new DeviceInfo(GetEndpoint(),
                                    response.GetBody().Get(StringTable2.GetString(-582807829)),
                                    response.GetHeaders().Get(StringTable2.GetString(-582780879), 0).GetValue(),
                                    GetEndpoint().IsActive());

        // A reply for a different device identifier fails the task and leaves the stored
        // credentials unset.
        if (!GetEndpoint().MatchesIdentifier(device.GetIdentifier()))
        {
            SetError(new ApiError(StringTable2.GetString(-582786557), ResultCode.RegistrationError));
            SetState(JobState.FinishedWithFailure);
            return;
        }

        SetCredentials(device);
        SetState(JobState.FinishedWithSuccess);
    }
}
