/// <summary>
/// Task status event arguments that also keep the source request. GetProfile exposes that request's
/// error and returns null when no source was given.
/// </summary>
internal sealed class SessionWrapper : TaskStatusEventArgs
{
    private RequestBase _source;

    public SessionWrapper(RequestBase source) : base(source)
    {
        setSource(source);
    }

    public RequestBase GetSource()
    {
        return _source;
    }

    private void setSource(RequestBase source)
    {
        _source = source;
    }

    public ApiError GetProfile()
    {
        if (GetSource() == null)
        {
            return null;
        }
        return GetSource().GetError();
    }
}
