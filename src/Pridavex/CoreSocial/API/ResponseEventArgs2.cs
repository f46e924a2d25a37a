/*
 * Event arguments pairing the fetcher that raised an event with the underlying session response,
 * exposing the response's fields through differently named accessors.
 */
using System;
using System.Net;

internal sealed class ResponseEventArgs2 : EventArgs
{
    private ResourceFetcher fetcher;
    private ResponseEventArgs response;

    internal ResponseEventArgs2(ResourceFetcher fetcher, ResponseEventArgs response)
    {
        // Both parts are required, so the accessors never dereference a null response.
        if (fetcher == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582796820));
        }
        if (response == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582808325));
        }
        this.SetFetcher(fetcher);
        this.SetResponse(response);
    }
    
    public ResourceFetcher GetFetcher()
    {
        return this.fetcher;
    }
    
    private void SetFetcher(ResourceFetcher value)
    {
        this.fetcher = value;
    }
    
    private ResponseEventArgs GetResponse()
    {
        return this.response;
    }
    
    private void SetResponse(ResponseEventArgs value)
    {
        this.response = value;
    }
    
    /// <summary>
    /// Returns the response's resource id, read at call time rather than copied.
    /// </summary>
    public string GetText()
    {
        return this.GetResponse().GetResourceId();
    }
    
    /// <summary>
    /// Returns the response's data bytes as the response provides them.
    /// </summary>
    public byte[] GetBytes()
    {
        return this.GetResponse().GetData();
    }
    
    public HttpStatusCode GetStatusCode()
    {
        return this.GetResponse().GetStatusCode();
    }
    
    /// <summary>
    /// Returns the response's error message.
    /// </summary>
    public string GetStatusDescription()
    {
        return this.GetResponse().GetErrorMessage();
    }
}
