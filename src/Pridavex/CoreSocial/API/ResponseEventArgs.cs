/*
 * Carries one request's outcome to data and error handlers: the originating session, the HTTP
 * status code, a description, and at most a text body, a byte body or a stream. The three-argument
 * constructor leaves all payload fields null. RequestSender uses it for timeouts and parse
 * failures. Fields are set only through the constructors.
 */
using System;
using System.Net;
using UnityEngine;

using Pridavex.CoreSocial.API;

internal sealed class ResponseEventArgs : EventArgs
{
    public ResponseEventArgs(IPridavexSession request, HttpStatusCode code, string description)
    {
        SetClient(request);
        SetStatusCode(code);
        SetErrorMessage(description);
    }

    public ResponseEventArgs(IPridavexSession request, HttpStatusCode code, string description, string content,
              byte[] response, System.IO.Stream stream)
    {
        SetClient(request);
        SetStatusCode(code);
        SetErrorMessage(description);
        // The text content is stored in the resource-id field, so GetResourceId returns the text
        // body.
        SetResourceId(content);
        SetData(response);
        SetResponseStream(stream);
    }

    public IPridavexSession GetClient()
    {
        return client;
    }

    private void SetClient(IPridavexSession value)
    {
        client = value;
    }

    public HttpStatusCode GetStatusCode()
    {
        return statusCode;
    }

    private void SetStatusCode(HttpStatusCode value)
    {
        statusCode = value;
    }

    public string GetErrorMessage()
    {
        return errorMessage;
    }

    private void SetErrorMessage(string value)
    {
        errorMessage = value;
    }

    public string GetResourceId()
    {
        return resourceId;
    }

    private void SetResourceId(string value)
    {
        resourceId = value;
    }

    public byte[] GetData()
    {
        return data;
    }

    private void SetData(byte[] value)
    {
        data = value;
    }

    public System.IO.Stream GetResponseStream()
    {
        return responseStream;
    }

    private void SetResponseStream(System.IO.Stream value)
    {
        responseStream = value;
    }

    /// <summary>
    /// Reports the first non-null value in this order: description, text, data, stream. For
    /// example, a timeout prints "Request timeout", and args holding both a description and text
    /// print the description.
    /// </summary>
    public override string ToString()
    {
        if (GetErrorMessage() != null)
        {
            return GetErrorMessage();
        }
        if (GetResourceId() != null)
        {
            return GetResourceId();
        }
        if (GetData() != null)
        {
            return "Non-String Data Response";
        }
        if (GetResponseStream() != null)
        {
            return "Stream Respone";
        }
        return "No Response";
    }

    private IPridavexSession client;
    private HttpStatusCode statusCode;
    private string errorMessage;
    private string resourceId;
    private byte[] data;
    private System.IO.Stream responseStream;
}
