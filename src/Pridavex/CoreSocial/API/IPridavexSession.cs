/*
 * HTTP-style session contract. Data and error handlers both receive ResponseEventArgs, and setters
 * configure the URL, headers, timeout, credentials, accept language, user agent, content type and
 * a tag. Put and Post each come in four body forms: none, a byte array, a byte array with a
 * length, or a string. Every form takes a BodyMode as its last argument.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
internal interface IPridavexSession
{
	[MethodImpl(MethodImplOptions.Synchronized)]
	void AddDataHandler(EventHandler<ResponseEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void RemoveDataHandler(EventHandler<ResponseEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void AddErrorHandler(EventHandler<ResponseEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void RemoveErrorHandler(EventHandler<ResponseEventArgs> handler);

	void SetHeader(string name, string value);

	void SetUrl(string url);

	void Put(string path, BodyMode mode);

	void Put(string path, byte[] body, string contentType, BodyMode mode);

	/// <summary>
	/// Takes an explicit length next to the byte array, unlike the overload above, which has only
	/// the array.
	/// </summary>
	void Put(string path, byte[] body, int length, string contentType, BodyMode mode);

	void Put(string path, string body, string contentType, BodyMode mode);

	void Post(string path, BodyMode mode);

	void Post(string path, byte[] body, string contentType, BodyMode mode);

	void Post(string path, byte[] body, int length, string contentType, BodyMode mode);

	void Post(string path, string body, string contentType, BodyMode mode);

	void SetTimeout(int timeout);

	void SetCredentials(NetworkCredential credentials);

	void SetAcceptLanguage(string language);

	void SetTag(object tag);

	string AcceptLanguage();

	void SetUserAgent(string userAgent);

	string UserAgent();

	void SetContentType(string contentType);
}
