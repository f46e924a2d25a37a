/*
 * Registers a device for a package as a request operation. The constructor checks its inputs and
 * stores the package, device and request, and PrepareRequest names the call after the package.
 * WriteCustomData writes the request's fields, and HandleCustomResponse stores the returned
 * segment and marks the job successful.
 */
using System;

internal sealed class DeviceRegistrationOperation : RequestBase
{
    private PackageInfo  _package;
    private MediaSegment _request;
    private MediaSegment _response;
    private bool         _isCompleted;

    /// <summary>
    /// The package must be non-null and have a name, and the request's Track() must be non-null and
    /// pass cho(); the first failed check throws.
    /// </summary>
    public DeviceRegistrationOperation(PackageInfo package, DeviceInfo device, MediaSegment request, IConnectionChannel channel) : base(request.Track(), channel)
    {
        if (package == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807146));
        }
        if (!package.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582807146));
        }
        if (request == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582805689));
        }
        if (request.Track() == null || !request.Track().cho())
        {
            throw new ArgumentException(StringTable2.art(-582788434));
        }
        SetIdentifier(StringTable2.art(-582783974));
        SetSession2(package);
        SetEndpoint(device);
        SetRequest(request);
    }

    public PackageInfo GetSession2()
    {
        return this._package;
    }

    private void SetSession2(PackageInfo value)
    {
        _package = value;
    }

    public MediaSegment GetRequest()
    {
        return this._request;
    }

    private void SetRequest(MediaSegment value)
    {
        _request = value;
    }

    public MediaSegment GetResponse()
    {
        return _response;
    }

    private void SetResponse(MediaSegment value)
    {
        _response = value;
    }

    public bool IsCompleted()
    {
        return _isCompleted;
    }

    public void SetCompleted(bool value)
    {
        _isCompleted = value;
    }

    protected override void PrepareRequest()
    {
        SetName(StringTable2.art(-582783845) + GetSession2().__nfc2816b2bacc0563f3ec3d51() + StringTable2.art(-582788397));
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097())
        {
            ((IKeyedBinder)session).UnbindNamed(StringTable2.art(-582805689));
            GetRequest().WriteFields(session, GetSession(), GetEndpoint());
        }
    }

    /// <summary>
    /// Uses the response bag's entry under the request key when present, and otherwise wraps the
    /// original request, so GetResponse is non-null after any handled response; the job finishes
    /// with success either way.
    /// </summary>
    protected override void HandleCustomResponse(ResponseMessage response)
    {
        if (response.cef() != null && response.cef().__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582805689)))
        {
            SetResponse(new MediaSegment(response.cef().__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582805689)), GetSession(), 0ul));
        }
        else
        {
            SetResponse(new MediaSegment(GetRequest(), GetSession(), 0ul));
        }
        bmu(JobState.FinishedWithSuccess);
    }
}
