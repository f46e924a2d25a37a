/*
 * Sends one HTTP request at a time from a Unity GameObject and reports the outcome to data and
 * error event handlers. A public overload picks a method string, and Send validates its arguments,
 * updates headers, builds a RequestData and hands it to StartRequest through the host's
 * dispatcher. StartRequest adds a WwwRequestBehaviour to the host object, and its completion leads
 * to HandleResponse, which destroys it, clears busy and raises one event. The busy flag and the
 * request field are the shared state that blocks overlapping sends and that Cancel resets.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Pridavex.CoreSocial.API;

internal class RequestSender : IPridavexSession
{
    #region Constructor

    public RequestSender(string endPointUrl, Encoding responseContentEncoding, string userAgentName, LocalizedAsset serviceCredential)
        : this(endPointUrl, responseContentEncoding, userAgentName, responseContentEncoding, userAgentName, serviceCredential)
    {
    }

    /// <summary>
    /// Rejects an empty end point, a null credential asset, or one whose handle is null. The
    /// response encoding defaults to UTF-8 and the request encoding to the response encoding. The
    /// user agent falls back to the accept-language value when requestUserAgentName is null, and
    /// the shorter constructor passes the same encoding and name for both roles.
    /// </summary>
    public RequestSender(string endPointUrl, Encoding responseContentEncoding, string userAgentName, Encoding requestContentEncoding, string requestUserAgentName, LocalizedAsset serviceCredential)
    {
        if (string.IsNullOrEmpty(endPointUrl))
        {
            throw new ArgumentNullException("endPointUrl");
        }

        if (serviceCredential == null)
        {
            throw new ArgumentNullException("serviceCredential");
        }

        if (serviceCredential.GetHandle() == null)
        {
            throw new ArgumentException("serviceCredential.HTTPAuthenticationValue");
        }

        endPoint = endPointUrl;


        // Encodings

        responseEncoding = responseContentEncoding ?? Encoding.UTF8;
        requestEncoding = requestContentEncoding ?? responseEncoding;
        SetAcceptLanguage(userAgentName);
        SetUserAgent(requestUserAgentName ?? AcceptLanguage());

        // The host GameObject comes from the credential's handle and owns both the dispatcher
        // component and every per-request WwwRequestBehaviour.
        SetHostObject(serviceCredential.GetHandle().cqo());

        // Dispatcher

        dispatcher = GetHostObject().GetComponent<UnityDispatcher>();
        if (dispatcher == null)
        {
            dispatcher = GetHostObject().AddComponent<UnityDispatcher>();
        }


        // Default timeout

        SetConnectionTimeout(20000);

        // Request headers

        headers = new Hashtable();
        SetHeader("Accept-Charset", "UTF-8");
        SetHeader("Content-Type", "text/plain; charset=UTF-8");
        SetHeader("Accept-Encoding", "gzip,deflate");
        SetHeader("Accept-Language", "de-de,de;q=0.8,en-us;q=0.5,en;q=0.3");
    }

    #endregion

    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls don't lose
    /// subscriptions.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDataHandler(EventHandler<ResponseEventArgs> handler)
    {
        dataHandlers += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDataHandler(EventHandler<ResponseEventArgs> handler)
    {
        dataHandlers -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddErrorHandler(EventHandler<ResponseEventArgs> handler)
    {
        errorHandlers += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveErrorHandler(EventHandler<ResponseEventArgs> handler)
    {
        errorHandlers -= handler;
    }

    /// <summary>
    /// Removing first makes this a replace, since Hashtable.Add throws on an existing key. A null
    /// value just removes the header.
    /// </summary>
    public void SetHeader(string key, string value)
    {
        headers.Remove(key);
        if (value != null)
        {
            headers.Add(key, value);
        }
    }

    public void RemoveHeader(string key)
    {
        headers.Remove(key);
    }

    public void SendUnauthenticated(string path, BodyMode mode)
    {
        Send(null, StringTable2.art(-582795872), null, 0, path, false, mode);
    }

    /// <summary>
    /// The method constant depends on whether the body has bytes. A null or empty array sends the
    /// other method with length 0.
    /// </summary>
    public void SendUnauthenticated(string path, byte[] body, string contentType, BodyMode mode)
    {
        Send(path,
             body != null && body.Length > 0 ? StringTable2.art(-582795856) : StringTable2.art(-582795872), body, body != null ? body.Length : 0, contentType, false, mode);
    }

    /// <summary>
    /// Here bodyLength also decides the method, so a non-empty array with bodyLength 0 goes out as
    /// an empty-body request.
    /// </summary>
    public void SendUnauthenticated(string path, byte[] body, int bodyLength, string contentType, BodyMode mode)
    {
        Send(path,
             body != null && body.Length > 0 && bodyLength > 0 ? StringTable2.art(-582795856) : StringTable2.art(-582795872), body, body != null ? bodyLength : 0, contentType, false, mode);
    }

    /// <summary>
    /// A null or empty string sends no body. Otherwise the string is encoded by GetRequestBytes.
    /// </summary>
    public void SendUnauthenticated(string path, string body, string contentType, BodyMode mode)
    {
        if (string.IsNullOrEmpty(body))
        {
            Send(path, StringTable2.art(-582795872), null, 0, contentType, false, mode);
            return;
        }
        byte[] data = GetRequestBytes(body);
        Send(path, StringTable2.art(-582795856), data, data != null ? data.Length : 0, contentType, false, mode);
    }

    /// <summary>
    /// These overloads match SendUnauthenticated but pass true for authenticated.
    /// </summary>
    public void Post(string path, BodyMode mode)
    {
        Send(null, StringTable2.art(-582795872), null, 0, path, true, mode);
    }

    public void Post(string path, byte[] body, string contentType, BodyMode mode)
    {
        Send(path,
             body != null && body.Length > 0 ? StringTable2.art(-582795856) : StringTable2.art(-582795872), body, body != null ? body.Length : 0, contentType, true, mode);
    }

    public void Post(string path, byte[] body, int bodyLength, string contentType, BodyMode mode)
    {
        Send(path,
             body != null && body.Length > 0 && bodyLength > 0 ? StringTable2.art(-582795856) : StringTable2.art(-582795872), body, body != null ? bodyLength : 0, contentType, true, mode);
    }

    public void Post(string path, string body, string contentType, BodyMode mode)
    {
        if (string.IsNullOrEmpty(body))
        {
            Send(path, StringTable2.art(-582795872), null, 0, contentType, true, mode);
            return;
        }
        byte[] data = GetRequestBytes(body);
        Send(path, StringTable2.art(-582795856), data, data != null ? data.Length : 0, contentType, true, mode);
    }

    /// <summary>
    /// Checks run in order: busy, content type, body length; any failure throws
    /// before busy is set, so nothing is dispatched.
    /// </summary>
    public void Send(string path, String method, byte[] body, int bodyLength, string contentType, bool authenticated, BodyMode mode)
    {
        // A sender handles one request at a time. Calling Send again before completion or Cancel
        // throws.
        if (busy)
        {
            throw new InvalidOperationException(StringTable2.art(-582795900));
        }

        // Only two content types are accepted. Any other value, including null, throws.
        if (contentType != StringTable2.art(-582795954) && contentType != StringTable2.art(-582795947))
        {
            throw new InvalidOperationException(StringTable2.art(-582795997));
        }

        // bodyLength may be smaller than the array, which sends a prefix. For example, a 100-byte
        // buffer with bodyLength 40 sends 40 bytes, while a larger bodyLength throws.
        if (body != null && bodyLength > body.Length)
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582796013));
        }

        // The authorization header is set only when a credential exists, using the value
        // precomputed in SetCredential.
        NetworkCredential cred = GetCredential();
        if (cred != null)
        {
            SetHeader(StringTable2.art(-582796065), authorizationValue);
        }

        // The locale, uid and lang headers are refreshed on each send, but only when their values
        // are non-empty.
        if (!string.IsNullOrEmpty(AcceptLanguage()))
        {
            SetHeader("locale", AcceptLanguage());
        }

        if (!string.IsNullOrEmpty(UserAgent()))
        {
            SetHeader("uid", UserAgent());
        }

        if (!string.IsNullOrEmpty(GetLanguage()))
        {
            SetHeader("lang", GetLanguage());
        }

        busy = true;
        RequestData data = new RequestData();
        data.SetContentType(contentType);
        // path is appended to endPoint with no separator. For example, endPoint "base/" and path
        // "items" give "base/items", and a null or empty path uses endPoint alone.
        data.SetUrl(string.IsNullOrEmpty(path) ? endPoint : endPoint + path);
        data.SetMode(mode);
        // Only for the first content type is the body written and the given method used. For the
        // other type the body stays null and the method is the one used for empty bodies.
        if (contentType == StringTable2.art(-582795954))
        {
            MemoryStream requestStream = new MemoryStream();
            try
            {
                if (body != null && body.Length > 0 && bodyLength > 0)
                {
                    WriteBody(requestStream, body, bodyLength);
                }
                data.SetMethod(method);
                data.SetBody(requestStream.ToArray());
            }
            finally
            {
                requestStream.Dispose();
            }
        }
        else
        {
            data.SetMethod(StringTable2.art(-582795872));
        }

        // When a dispatcher is present, it decides where StartRequest, which adds a Unity
        // component, runs. Without one, StartRequest runs on the calling thread.
        if (GetDispatcher() != null)
        {
            GetDispatcher().PostEvent<RequestData>(new EventHandler<RequestData>(StartRequest), this, data);
        }
        else
        {
            StartRequest(this, data);
        }
    }

    /// <summary>
    /// Each request gets a fresh behaviour, subscribed before Initialize, so a completion raised
    /// during Initialize still reaches OnRequestCompleted.
    /// </summary>
    private void StartRequest(object sender, RequestData args)
    {
        request = GetHostObject().AddComponent<WwwRequestBehaviour>();
        request.AddCompleted(new EventHandler<EventArgs>(OnRequestCompleted));
        request.Initialize(args.GetUrl(), args.GetMethod(), args.GetBody(), headers, args.GetMode(), GetConnectionTimeout());
    }

    private void OnRequestCompleted(object sender, EventArgs e)
    {
        // A new delegate unsubscribes correctly because delegate equality compares target and
        // method.
        request.RemoveCompleted(new EventHandler<EventArgs>(OnRequestCompleted));
        HandleResponse();
    }

    private void HandleResponse()
    {
        // Timeout?
        if (request.IsTimedOut())
        {
            UnityEngine.Object.Destroy(request);
            request = null;
            busy = false;
            EventRaiser.Raise(errorHandlers, this, new ResponseEventArgs(this, HttpStatusCode.RequestTimeout, "Request timeout"));
        }
        // Error
        else if (!string.IsNullOrEmpty(request.GetError()))
        {
            string message = request.GetError();
            HttpStatusCode code = request.GetStatusCode();
            string description = request.GetErrorMessage();
            UnityEngine.Object.Destroy(request);
            request = null;
            busy = false;
            // The behaviour's error string becomes the event's text content, and its error message
            // becomes the description.
            EventRaiser.Raise(errorHandlers, this, new ResponseEventArgs(this, code, description, message, null, null));
        }
        // Success
        else
        {
            byte[] data = request.GetBytes();
            BodyMode type = request.GetCallback();
            Encoding encoding = request.GetEncoding();
            HttpStatusCode code = request.GetStatusCode();
            string description = request.GetErrorMessage();

            UnityEngine.Object.Destroy(request);
            request = null;
            busy = false;

            string content;
            byte[] dataResponse;
            try
            {
                // A null response encoding falls back to requestEncoding. Any exception from
                // parsing, or thrown by a data handler, is turned into an error event that carries
                // only the status and description.
                ParseResponse(data, encoding ?? requestEncoding, type, out content, out dataResponse);
                EventRaiser.Raise(dataHandlers, this, new ResponseEventArgs(this, code, description, content, dataResponse, (Stream)null));
            }
            catch (Exception)
            {
                EventRaiser.Raise(errorHandlers, this, new ResponseEventArgs(this, code, description));
            }
        }
    }

    /// <summary>
    /// Exactly one output is filled: text for BodyMode.String and bytes for every other mode, with
    /// the other left null. Null bytes make the MemoryStream constructor throw, which
    /// HandleResponse turns into an error event.
    /// </summary>
    private void ParseResponse(byte[] bytes, Encoding encoding, BodyMode type, out string stringResponse, out byte[] dataResponse)
    {
        dataResponse = null;
        stringResponse = null;

        if (type == BodyMode.String)
        {
            MemoryStream memStream = new MemoryStream(bytes);
            try
            {
                stringResponse = ReadTextFromStream(memStream, bytes.LongLength, encoding ?? responseEncoding);
            }
            finally
            {
                memStream.Dispose();
            }
        }
        else
        {
            MemoryStream memStream = new MemoryStream(bytes);
            try
            {
                dataResponse = ReadBytesFromStream(memStream, bytes.Length);
            }
            finally
            {
                memStream.Dispose();
            }
        }
    }

    /// <summary>
    /// Throws unless a behaviour exists and busy is set, which includes the gap after Send but
    /// before StartRequest has run. It destroys the behaviour without raising any handler itself.
    /// </summary>
    public void Cancel()
    {
        if (request == null || !busy)
        {
            throw new InvalidOperationException(StringTable2.art(-582796179));
        }
        UnityEngine.Object.Destroy(request);
        request = null;
        busy = false;
    }

    private IDispatcher GetDispatcher()
    {
        return dispatcher;
    }

    #region Synthesized Properties

    public bool IsBusy()
    {
        return busy;
    }

    public int GetConnectionTimeout()
    {
        return connectionTimeout;
    }

    public void SetConnectionTimeout(int value)
    {
        connectionTimeout = value;
    }

    public NetworkCredential GetCredential()
    {
        return credential;
    }

    /// <summary>
    /// For example, user "a" and password "b" encode "a:b" as "YTpi", giving "Basic YTpi".
    /// </summary>
    public void SetCredential(NetworkCredential value)
    {
        credential = value;
        if (value != null)
        {
            // The base64 credential is computed once here with the response encoding; a space
            // separates it from the scheme word.
            authorizationValue = "Basic " + Convert.ToBase64String(responseEncoding.GetBytes(GetCredential().UserName + ":" + GetCredential().Password));
        }
        else
        {
            authorizationValue = null;
        }
    }

    public string GetLanguage()
    {
        return language;
    }

    public void SetLanguage(string value)
    {
        language = value;
    }

    public object GetContext()
    {
        return context;
    }

    public void SetContext(object value)
    {
        context = value;
    }

    public string AcceptLanguage()
    {
        return acceptLanguage;
    }

    public void SetAcceptLanguage(string value)
    {
        acceptLanguage = value;
    }

    public GameObject GetHostObject()
    {
        return hostObject;
    }

    public void SetHostObject(GameObject value)
    {
        hostObject = value;
    }

    public string UserAgent()
    {
        return userAgent;
    }

    public void SetUserAgent(string value)
    {
        userAgent = value;
    }

    #endregion

    private byte[] GetRequestBytes(string str)
    {
        return responseEncoding.GetBytes(str);
    }

    protected static string ReadText(StreamReader streamReader, long length)
    {
        return streamReader.ReadToEnd();
    }

    /// <summary>
    /// Fills exactly length bytes in reads of at most 2048. For example, 5000 bytes take reads of
    /// 2048, 2048 and 904. A read returning 0 ends the loop and a short count throws, while length
    /// 0 does one zero-byte read and returns an empty array.
    /// </summary>
    protected static byte[] ReadBytes(BinaryReader binaryReader, int length)
    {
        byte[] content = new byte[length];
        int count = 0;

        do
        {
            int diff = (length - count) >= 2048 ? 2048 : (length - count);
            int result = binaryReader.Read(content, count, diff);
            if (result == 0)
            {
                break;
            }
            count += result;
        } while (count < length);

        if (count != length)
        {
            throw new InvalidOperationException(StringTable2.art(-582796194));
        }

        return content;
    }

    protected virtual void WriteBody(Stream stream, byte[] content, int bodyLength)
    {
        stream.Write(content, 0, bodyLength);
    }

    /// <summary>
    /// Returns null for a null or unreadable stream. Disposing the BinaryReader also closes the
    /// underlying stream.
    /// </summary>
    protected virtual byte[] ReadBytesFromStream(Stream stream, int length)
    {
        if (stream == null || !stream.CanRead)
        {
            return null;
        }
        BinaryReader reader = new BinaryReader(stream);
        try
        {
            return ReadBytes(reader, length);
        }
        finally
        {
            ((IDisposable)reader).Dispose();
        }
    }

    protected virtual string ReadTextFromStream(Stream stream, long length, Encoding encoding)
    {
        if (stream == null || !stream.CanRead)
        {
            return null;
        }
        StreamReader reader = new StreamReader(stream, encoding);
        try
        {
            return ReadText(reader, length);
        }
        finally
        {
            reader.Dispose();
        }
    }

    private NetworkCredential credential;
    private string authorizationValue;
    private readonly string endPoint;
    private readonly Encoding responseEncoding;
    private readonly Encoding requestEncoding;
    private readonly IDispatcher dispatcher;
    private bool busy;
    private WwwRequestBehaviour request;
    private readonly Hashtable headers;
    private EventHandler<ResponseEventArgs> dataHandlers;
    private EventHandler<ResponseEventArgs> errorHandlers;
    private int connectionTimeout;
    private string language;
    private object context;
    private string acceptLanguage;
    private GameObject hostObject;
    private string userAgent;

    /// <summary>
    /// Carries one request's URL, method, body and mode from Send to StartRequest. Deriving from
    /// EventArgs lets it travel as an EventHandler argument through PostEvent.
    /// </summary>
    private sealed class RequestData : EventArgs
    {
        private string contentType;
        private string url;
        private byte[] body;
        private BodyMode mode;
        private string method;

        public void SetContentType(string value)
        {
            contentType = value;
        }

        public string GetUrl()
        {
            return url;
        }

        public void SetUrl(string value)
        {
            url = value;
        }

        public byte[] GetBody()
        {
            return body;
        }

        public void SetBody(byte[] value)
        {
            body = value;
        }

        public BodyMode GetMode()
        {
            return mode;
        }

        public void SetMode(BodyMode value)
        {
            mode = value;
        }

        public string GetMethod()
        {
            return method;
        }

        public void SetMethod(string value)
        {
            method = value;
        }
    }
}
