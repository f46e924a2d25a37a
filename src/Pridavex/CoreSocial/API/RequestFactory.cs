/*
 * Creates a new RequestSender for each Open call, passing URL, encoding, content type and context
 * straight through. The three source properties all return null, and Describe ignores its
 * argument.
 */
using System;
using System.Text;

internal sealed class RequestFactory : IUserProfile2
{
    public String SourceName
    {
        get { return null; }
    }

    public String SourceLabel
    {
        get { return null; }
    }

    public String SourceTag
    {
        get { return null; }
    }

    public IPridavexSession Open(String url, Encoding encoding, String contentType, LocalizedAsset context)
    {
        return new RequestSender(url, encoding, contentType, context);
    }

    public String Describe(String value)
    {
        return ToString();
    }
}
