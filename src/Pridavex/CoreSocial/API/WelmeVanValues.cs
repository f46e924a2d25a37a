/*
 * Holds the client's data-model helpers: a string key/value store with a small text parser, an API
 * call result that turns response data into an ApiError, numeric value factories, session sources
 * and default settings, and an abstract controller that runs one request at a time.
 * ConfigNode.Parse reads quoted key = value statements ending in ';' into a dictionary that the
 * node then owns. CallResult reads a code, message, status and header pairs from a response bag
 * and yields an ApiError only for statuses outside 200–299. ControllerBase tracks one active
 * RequestBase, cancels it when a new one starts, and raises events when it finishes.
 */
using System;

/// <summary>
/// Wraps one Dictionary&lt;string, string&gt;. Enumeration, Entries and the writers read it live;
/// only ToDictionary returns a copy.
/// </summary>
internal sealed class ConfigNode : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> {
    private readonly System.Collections.Generic.Dictionary<string, string> _params;
    public ConfigNode() {
        _params = new System.Collections.Generic.Dictionary<string, string>();
    }
    /// <summary>
    /// Used by FromReader to hand over its parsed dictionary. The node keeps this instance as its
    /// store, so the caller must stop using it.
    /// </summary>
    private ConfigNode(System.Collections.Generic.Dictionary<string, string> dictionary) {
        if (dictionary == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582797742));
        }
        _params = dictionary;
    }
    public int Count() {
        return _params.Count;
    }
    /// <summary>
    /// Returns the stored dictionary itself, not a copy. Callers that cast it back can change the
    /// node's contents.
    /// </summary>
    public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> Entries() {
        return _params;
    }
    /// <summary>
    /// Uses the dictionary indexer, so a missing key throws KeyNotFoundException. Use TryGet or
    /// Contains when the key may be absent.
    /// </summary>
    public string Get(string key) {
        return _params[key];
    }
    public bool Contains(string key) {
        return _params.ContainsKey(key);
    }
    public bool TryGet(string key, out string value) {
        return _params.TryGetValue(key, out value);
    }
    /// <summary>
    /// Adds or replaces, so setting an existing key twice keeps only the last value and never
    /// throws for duplicates.
    /// </summary>
    public void Set(string key, string value) {
        if (_params.ContainsKey(key)) {
            _params[key] = value;
        } else {
            _params.Add(key, value);
        }
    }
    public bool Remove(string key) {
        return _params.Remove(key);
    }
    public void Clear() {
        _params.Clear();
    }
    /// <summary>
    /// Writes each pair as an escaped, quoted key, then a separator from the string table, then the
    /// escaped value and an end text. Pairs follow the dictionary's enumeration order.
    /// </summary>
    public void WriteTo(System.Text.StringBuilder builder) {
        if (builder == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582797508));
        }
        foreach (System.Collections.Generic.KeyValuePair<string, string> pair in _params) {
            builder.Append('"').Append(JsonTextHelper.Escape(pair.Key)).Append(StringTable2.Get(-582797730));
            builder.Append(JsonTextHelper.Escape(pair.Value)).Append(StringTable2.Get(-582797782));
        }
    }
    /// <summary>
    /// Same layout as the StringBuilder overload, but WriteLine ends every pair, so each pair takes
    /// its own line.
    /// </summary>
    public void WriteTo(System.IO.TextWriter writer) {
        if (writer == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582797508));
        }
        foreach (System.Collections.Generic.KeyValuePair<string, string> pair in _params) {
            writer.Write('"');
            writer.Write(JsonTextHelper.Escape(pair.Key));
            writer.Write(StringTable2.Get(-582797730));
            writer.Write(JsonTextHelper.Escape(pair.Value));
            writer.WriteLine(StringTable2.Get(-582797782));
        }
    }
    public override string ToString() {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        WriteTo(stringBuilder);
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Copies the store, so changes to the returned dictionary do not reach this node.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> ToDictionary() {
        return new System.Collections.Generic.Dictionary<string, string>(_params);
    }
    public static ConfigNode Parse(string content) {
        return FromReader(JsonTextHelper.CreateStringReader(content));
    }
    public static ConfigNode Parse(System.IO.TextReader reader) {
        return FromReader(JsonTextHelper.CreateTextReader(reader));
    }
    /// <summary>
    /// Token-driven state machine: a string before '=' becomes the key, a string after '=' becomes
    /// the value, and ';' commits the pair. For '"a" = "1"; "a" = "2";' the result holds a = 2,
    /// because a later pair replaces an earlier one.
    /// </summary>
    private static ConfigNode FromReader(ICharSource reader) {
        if (reader == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582797775));
        }
        // An empty source yields an empty node instead of an error.
        if (reader.IsEmpty()) {
            return new ConfigNode();
        }
        // value collects the decoded text of the current string literal; read is passed along and
        // used in the invalid-character message.
        System.Text.StringBuilder value = new System.Text.StringBuilder(),
        read = new System.Text.StringBuilder();
        TokenType type;
        ParseResult parseResult;
        string key = null;
        string _value = null;
        // Becomes true after '=' and stays true until ';' commits the pair. It separates the key
        // state from the value state.
        bool awaitingValue = false;
        int line, position;
        System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
        while (true) {
            type = ReadToken(reader);
            if (type == TokenType.EndOfStream) {
                break;
            }
            switch (type) {
            case TokenType.Undefined:
                throw new System.FormatException(string.Concat(StringTable2.Get(-582800437), reader.Line(), StringTable2.Get(-582796202), reader.Column(), StringTable2.Get(-582797856)));
            case TokenType.LineComment:
                JsonTextHelper.SkipComment(reader, false);
                continue;
            case TokenType.BlockComment:
                JsonTextHelper.SkipComment(reader, true);
                continue;
            // A ';' with no key pending is skipped, so stray separators such as ';;' are allowed.
            case TokenType.StatementEnd:
                // we're supposed to have read a key-value pair thus far
                if (String.IsNullOrEmpty(key)) {
                    // no key no value, continue with next token
                    continue;
                } else if (awaitingValue && _value != null) {
                    // this should have ended with the statement end, add it to the list now
                    if (result.ContainsKey(key)) {
                        result[key] = _value;
                    } else {
                        result.Add(key, _value);
                    }
                    key = null;
                    _value = null;
                    awaitingValue = false;
                    continue;
                } else if (awaitingValue) {
                    // Reached for '"a" = ;', where '=' was seen but no value string came before
                    // the ';'.
                    throw new System.FormatException(string.Concat(StringTable2.Get(-582797822), reader.Line(), StringTable2.Get(-582796202), reader.Column(), StringTable2.Get(-582797856)));
                } else {
                    // Reached for '"a";', a key with no '=' before the ';'.
                    throw new System.FormatException(StringTable2.Get(-582797848) + key + StringTable2.Get(-582795338));
                }
            case TokenType.Assignment:
                // A second '=' in one statement, as in '"a" = = "1"', is rejected here.
                if (awaitingValue) {
                    throw new System.FormatException(StringTable2.Get(-582797860));
                }
                // The flag is set before the key check, but the check throws anyway when no key
                // was read, so the flag's value no longer matters.
                awaitingValue = true;
                // make sure key is not null
                if (String.IsNullOrEmpty(key)) {
                    throw new System.FormatException(StringTable2.Get(-582797951));
                }
                continue;
            case TokenType.String:
                break;
            }

            // A third string in one statement, as in '"a" = "1" "2"', fails because key and value
            // are both already filled.
            if (key != null && _value != null) {
                throw new System.FormatException(string.Concat(StringTable2.Get(-582797982), reader.Line(), StringTable2.Get(-582796202), reader.Column(), StringTable2.Get(-582797856)));
            }

            // ReadToken has already used up the opening quote. This call reads the rest of the
            // literal into value and reports a ParseResult that the switch below turns into
            // FormatExceptions.
            parseResult = JsonTextHelper.ReadStringLiteral(reader, value, read, false, out line, out position);
            switch (parseResult) {
            case ParseResult.InvalidEscapeChar:
                throw new System.FormatException(string.Concat(StringTable2.Get(-582798009), value, StringTable2.Get(-582795338)));
            case ParseResult.InvalidUnicodeHexValue:
                throw new System.FormatException(string.Concat(StringTable2.Get(-582798018), value, StringTable2.Get(-582795338)));
            case ParseResult.UnexpectedEndOfStream:
                throw new System.FormatException(string.Concat(StringTable2.Get(-582798081), reader.Column()));
            case ParseResult.UnterminatedString:
                throw new System.FormatException(string.Concat(StringTable2.Get(-582798174), reader.Column()));
            case ParseResult.InvalidCharacter:
                throw new System.FormatException(string.Concat(StringTable2.Get(-582798187), read));
            }

            if (awaitingValue) {
                _value = value.ToString();
            } else {
                // Two key strings in a row, as in '"a" "b"', are rejected before any '='.
                if (key != null) {
                    throw new System.FormatException(StringTable2.Get(-582798272));
                }
                key = value.ToString();
            }
            // Empties the shared buffer so the next literal does not run on from this one.
            value.Remove(0, value.Length);
        }
        // At end of input, a pending '=' or a key without its closing ';' is an error, so the last
        // statement must also end with ';'.
        if (awaitingValue) {
            throw new System.FormatException(StringTable2.Get(-582798304));
        }
        if (!String.IsNullOrEmpty(key)) {
            throw new System.FormatException(StringTable2.Get(-582798313));
        }
        return new ConfigNode(result);
    }
    /// <summary>
    /// Skips whitespace, then classifies the next single character. Only '/', '=', '"' and ';' are
    /// recognised, and any other character returns Undefined, which FromReader turns into a
    /// FormatException.
    /// </summary>
    private static TokenType ReadToken(ICharSource reader) {
        JsonTextHelper.SkipWhitespace(reader);
        if (reader.IsAtEnd()) {
            return TokenType.EndOfStream;
        }
        char token = reader.Read();
        switch (token) {
        // A lone '/' not followed by '/' or '*' throws here. The reported column is one less than
        // the reader's, pointing at the slash.
        case '/':
            token = reader.ReadNext();
            if (token == '/') {
                return TokenType.LineComment;
            } else if (token == '*') {
                return TokenType.BlockComment;
            }
            throw new System.FormatException(string.Concat(StringTable2.Get(-582800470), reader.Line(), StringTable2.Get(-582796202), reader.Column() - 1, StringTable2.Get(-582797856)));
        case '=':
            return TokenType.Assignment;
        case '"':
            return TokenType.String;
        case ';':
            return TokenType.StatementEnd;
        }
        return TokenType.Undefined;
    }
    public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, string>> GetEnumerator() {
        return _params.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return _params.GetEnumerator();
    }
}

/// <summary>
/// Every member has an explicit value, so reordering the members does not change their numbers.
/// </summary>
internal enum TokenType {
    Undefined = 0,
    String = 2,
    LineComment = 5,
    BlockComment = 6,
    Assignment = 4,
    StatementEnd = 3,
    EndOfStream = 1,
}
/// <summary>
/// Value factory whose raw number text is always read as a long through NumberReader.ReadLong.
/// </summary>
internal sealed class LongValue : ValueFactory {
    internal LongValue() : base(NumericMode.AsInt64) {
    }
    public override object WriteRaw(string value) {
        return NumberReader.ReadLong(this, value);
    }
}
/// <summary>
/// Filled by one of three constructors. The code, sequence, message and headers come from an error
/// bag, and the status comes from a separate status bag or an explicit argument.
/// </summary>
internal sealed class CallResult {
    private ErrorCode _body;
    private uint _sequence;
    private string _message;
    private ResultCode _status;
    private string _url;
    private System.Collections.Generic.KeyValuePair<string, string>[] _headers;
    /// <summary>
    /// The error part is loaded only when the response carries an error bag with the expected key.
    /// Otherwise code, sequence, message and headers keep their defaults.
    /// </summary>
    public CallResult(ResponseMessage response) {
        if (response == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582781901));
        }
        if (response.Error() != null && response.Error().Contains(StringTable2.Get(-582798751))) {
            Load(response.Error().Get(StringTable2.Get(-582798751)));
        }
        SetUrl(response.Url());
        if (response.Status() != null) {
            // When a status bag exists but lacks the code key, the default 0 is used, and IsError
            // then reports an error.
            SetStatus((ResultCode) response.Status().Get(StringTable2.Get(-582780879), 0).AsInt32());
        } else {
            SetStatus(ResultCode.Success);
        }
    }
    /// <summary>
    /// Here the message and code come from an ErrorDescriptor built from the info string, and
    /// headers and sequence stay unset.
    /// </summary>
    public CallResult(IValueBag info) {
        if (info == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582796982));
        }
        ErrorDescriptor error = new ErrorDescriptor(info.Get(StringTable2.Get(-582798751)).AsString());
        SetUrl(info.Get(StringTable2.Get(-582797173), (string) null).AsString());
        SetBody((ErrorCode) error.Code());
        SetMessage(error.Text());
        if (info.Contains(StringTable2.Get(-582798352))) {
            SetStatus((ResultCode) info.Get(StringTable2.Get(-582798352)).Get(StringTable2.Get(-582780879), 0).AsInt32());
        } else {
            SetStatus(ResultCode.Success);
        }
    }
    public CallResult(string url, string message, ResultCode status, ErrorCode body) {
        SetUrl(url);
        SetMessage(message);
        SetStatus(status);
        SetBody(body);
    }
    public ErrorCode Body() {
        return _body;
    }
    private void SetBody(ErrorCode value) {
        _body = value;
    }
    public uint Sequence() {
        return _sequence;
    }
    private void SetSequence(uint value) {
        _sequence = value;
    }
    public string Message() {
        return _message;
    }
    private void SetMessage(string value) {
        _message = value;
    }
    public ResultCode Status() {
        return _status;
    }
    private void SetStatus(ResultCode value) {
        _status = value;
    }
    public string Url() {
        return _url;
    }
    private void SetUrl(string value) {
        _url = value;
    }
    public System.Collections.Generic.KeyValuePair<string, string>[] Headers() {
        return _headers;
    }
    private void SetHeaders(System.Collections.Generic.KeyValuePair<string, string>[] value) {
        _headers = value;
    }
    /// <summary>
    /// Only 200–299 count as success. For example, 204 is not an error, while 404 or 0 is.
    /// </summary>
    public bool IsError() {
        return (int) Status() < 200 || (int) Status() > 299;
    }
    /// <summary>
    /// Missing code or sequence keys default to 0. Headers are always replaced with an array, which
    /// is empty when no entry qualifies.
    /// </summary>
    private void Load(IValueBag value) {
        SetBody((ErrorCode) value.Get(StringTable2.Get(-582781950), 0).AsInt32());
        SetSequence(value.Get(StringTable2.Get(-582781943), 0u).AsUInt32());
        SetMessage(value.Get(StringTable2.Get(-582796982)).AsString());
        IValueBag headers;
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> responseHeaders;
        // TrimEnd with an empty array strips trailing whitespace, then Trim removes colons at both
        // ends. For example, 'Not found: ' becomes 'Not found'.
        if (Message() != null) {
            string response = Message().TrimEnd(new char[0]);
            char[] trim = new char[1];
            trim[0] = ':';
            SetMessage(response.Trim(trim));
        }
        headers = value.Get(StringTable2.Get(-582781528), (IValueBag) null);
        responseHeaders = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
        if (headers != null && headers.IsNull()) {
            foreach (IValueBag header in headers.Items()) {
                // Each accepted entry gives one header: item 0 is the name and item 1 is the
                // value. Entries with fewer than two items are skipped.
                if (header.IsNull() && header.Count() > 1) {
                    responseHeaders.Add(new System.Collections.Generic.KeyValuePair<string, string>(header.Get(0).AsString(), header.Get(1).AsString()));
                }
            }
        }
        SetHeaders(responseHeaders.ToArray());
    }
    /// <summary>
    /// Returns null for successful results, so callers can treat a non-null ApiError as failure.
    /// </summary>
    public ApiError ToResult() {
        if (IsError()) {
            return new ApiError(Message(), Status(), Body(), Sequence(), Headers(), (ApiError) null);
        }
        return null;
    }
    /// <summary>
    /// Lets a CallResult be assigned where an ApiError is expected. Both a null result and a
    /// successful one convert to null.
    /// </summary>
    public static implicit operator ApiError(CallResult other) {
        if (other != null) {
            return other.ToResult();
        }
        return null;
    }
    public override string ToString() {
        return string.Concat(Message(), StringTable2.Get(-582807553), Status().ToString(), StringTable2.Get(-582802826), Body(), StringTable2.Get(-582797856));
    }
}
/// <summary>
/// Base value factory that wraps each parsed JSON primitive in a value object. WriteRaw is virtual
/// so the subclasses made by Create can force one numeric type.
/// </summary>
internal class TypedValue : IJsonWriter {
    private NumericMode _primitiveType;
    private TypedValue() {
        SetPrimitiveType(NumericMode.Default);
    }
    protected TypedValue(NumericMode type) {
        SetPrimitiveType(type);
    }
    /// <summary>
    /// Maps each NumericMode to a factory. A mode outside the five handled cases throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static IJsonWriter Create(NumericMode type) {
        switch (type) {
        case NumericMode.Default:
            return new TypedValue();
        case NumericMode.AsInt32:
            return new Int32Value();
        case NumericMode.AsInt64:
            return new Int64Value();
        case NumericMode.AsDouble:
            return new DoubleValue2();
        case NumericMode.AsDecimal:
            return new DecimalValue3();
        }
        throw new System.ArgumentOutOfRangeException(StringTable2.Get(-582803368), string.Concat(StringTable2.Get(-582803419), type, StringTable2.Get(-582797856)));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public NumericMode GetPrimitiveType() {
        return _primitiveType;
    }
    private void SetPrimitiveType(NumericMode value) {
        _primitiveType = value;
    }
    public object FromArray(System.Collections.Generic.List<object> value) {
        return new ValueArray((System.Collections.Generic.ICollection<object>) value);
    }
    public object FromObject(System.Collections.Generic.Dictionary<string, object> value) {
        return new JsonObject(value);
    }
    /// <summary>
    /// Returns the label's payload unwrapped, not a new value object.
    /// </summary>
    public object FromLabeledValue(LabeledValue value) {
        return value.Payload();
    }
    public object FromString(string value) {
        return new TextValue(value);
    }
    /// <summary>
    /// With the default mode, NumberReader.ReadNumber picks the numeric type. The subclasses
    /// override this to read one fixed type.
    /// </summary>
    public virtual object WriteRaw(string value) {
        return NumberReader.ReadNumber(this, value);
    }
    public object FromInt32(int value) {
        return new IntegerValue3(value);
    }
    public object FromInt64(long value) {
        return new ValueBase(value);
    }
    public object FromUInt64(ulong value) {
        return new UInt64Value(value);
    }
    public object FromDouble(double value) {
        return new DoubleValue3(value);
    }
    public object FromDecimal(decimal value) {
        return new DecimalValue4(value);
    }
}
internal sealed class PathSource : IUserProfile2 {
    private readonly string _parameter;
    public PathSource(string parameter) {
        _parameter = parameter;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceName() {
        return StringTable2.Get(-582781925);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceLabel() {
        return StringTable2.Get(-582784018);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceTag() {
        return null;
    }
    /// <summary>
    /// Ignores endpoint, encoding and method. It builds a RequestSender from the stored parameter
    /// with a fixed method from the string table and attaches a NetworkCredential built from
    /// string-table entries.
    /// </summary>
    public IPridavexSession Open(string endpoint, System.Text.Encoding encoding, string method, LocalizedAsset args) {
        RequestSender result = new RequestSender(_parameter, (System.Text.Encoding) null, StringTable2.Get(-582796459), args);
        result.SetCredentials(new System.Net.NetworkCredential(StringTable2.Get(-582784056), StringTable2.Get(-582784043)));
        return result;
    }
    /// <summary>
    /// ToString is not overridden, so this returns object.ToString(), the type's full name,
    /// whatever the endpoint.
    /// </summary>
    public string Describe(string endpoint) {
        return ToString();
    }
}
internal sealed class StreamSource : IUserProfile2 {
    private readonly string _parameter;
    public StreamSource(string parameter) {
        _parameter = parameter;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceName() {
        return StringTable2.Get(-582781925);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceLabel() {
        return StringTable2.Get(-582784018);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceTag() {
        return null;
    }
    /// <summary>
    /// Ignores every argument except args. The stream serializer is built from the stored parameter
    /// with null encoding and method.
    /// </summary>
    public IPridavexSession Open(string endpoint, System.Text.Encoding encoding, string method, LocalizedAsset args) {
        return new EncryptedStreamSerializer(_parameter, (System.Text.Encoding) null, (string) null, args);
    }
    public string Describe(string endpoint) {
        return ToString();
    }
}
internal sealed class EmptySource : IUserProfile2 {
    public EmptySource() {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceName() {
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceLabel() {
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string SourceTag() {
        return null;
    }
    /// <summary>
    /// Unlike the other sources, this one uses the caller's endpoint and always encodes as UTF-8. A
    /// null args throws before any sender is built.
    /// </summary>
    public IPridavexSession Open(string endpoint, System.Text.Encoding encoding, string method, LocalizedAsset args) {
        if (args == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582795622));
        }
        return new RequestSender(endpoint, System.Text.Encoding.UTF8, (string) null, args);
    }
    public string Describe(string endpoint) {
        return ToString();
    }
}
/// <summary>
/// Factory whose raw numbers are always read as int through NumberReader.ReadInt.
/// </summary>
internal sealed class Int32Value : TypedValue {
    internal Int32Value() : base(NumericMode.AsInt32) {
    }
    public override object WriteRaw(string value) {
        return NumberReader.ReadInt(this, value);
    }
}
internal static class ClientDefaults {
    public static readonly System.Version ProtocolVersion = new System.Version(3, 0);
    /// <summary>
    /// useStream picks the StreamSource, which wraps the session in an EncryptedStreamSerializer.
    /// Otherwise the source is a PathSource.
    /// </summary>
    internal static IUserProfile2 CreateSource(string parameter, bool useStream) {
        if (useStream) {
            return new StreamSource(parameter);
        }
        return new PathSource(parameter);
    }
    internal static IUserProfile2 CreateDefaultSource() {
        return CreateSource(StringTable2.Get(-582801543), true);
    }
    internal static IUserProfile2 CreateFallbackSource() {
        return new RequestFactory2(StringTable2.Get(-582784090));
    }
    /// <summary>
    /// Converts to UTC first, then formats with the invariant culture so the text does not depend
    /// on the machine's locale. A suffix from the string table is appended.
    /// </summary>
    internal static string FormatTimestamp(System.DateTime value) {
        return value.ToUniversalTime().ToString(StringTable2.Get(-582797696), System.Globalization.CultureInfo.InvariantCulture) + StringTable2.Get(-582784117);
    }
    /// <summary>
    /// An empty or null value gives version 1.0. System.Version needs at least two components, so a
    /// value with no dot is extended with a string-table suffix before parsing.
    /// </summary>
    internal static System.Version ParseVersion(string value) {
        if (String.IsNullOrEmpty(value)) {
            return new System.Version(1, 0);
        } else if (value.IndexOf('.') < 0) {
            return new System.Version(value + StringTable2.Get(-582784109));
        }
        return new System.Version(value);
    }
}
/// <summary>
/// Factory whose raw numbers are always read as double through NumberReader.ReadDouble.
/// </summary>
internal sealed class DoubleValue2 : TypedValue {
    internal DoubleValue2() : base(NumericMode.AsDouble) {
    }
    public override object WriteRaw(string value) {
        return NumberReader.ReadDouble(this, value);
    }
}
internal abstract partial class ControllerBase : INotifier, IChangeTracker {
    /// <summary>
    /// Each of the four handler fields is raised by exactly one On... method. The pairing goes by
    /// code, not by name: OnCancelled raises _statusChanged, OnFailed raises _progressChanged,
    /// OnCompleted raises _errorRaised and OnSucceeded raises _completed.
    /// </summary>
    private System.EventHandler<ContextArgs<INotifier>> _statusChanged;
    private System.EventHandler<ContextArgs<INotifier>> _progressChanged;
    private System.EventHandler<ContextArgs<INotifier>> _errorRaised;
    private System.EventHandler<ContextArgs<INotifier>> _completed;
    private object _tag;
    private bool _hasChanges;
    private ApiError _error;
    /// <summary>
    /// The one request whose finish events this controller handles. It is null when idle, and
    /// StartWith and the Finish methods replace it.
    /// </summary>
    private RequestBase _activeOperation;
    protected abstract void OnStart(RequestBase request, ApiError error);
    public ControllerBase(WelmeVanPlatform platform) {
        if (platform == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582807778));
        }
        SetPlatform(platform);
    }
    /// <summary>
    /// The Synchronized attribute locks on the instance, so concurrent add and remove calls on
    /// these handler fields do not overwrite each other.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void AddStatusChangedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _statusChanged += value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void RemoveStatusChangedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _statusChanged -= value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void AddProgressChangedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _progressChanged += value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void RemoveProgressChangedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _progressChanged -= value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void AddErrorRaisedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _errorRaised += value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void RemoveErrorRaisedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _errorRaised -= value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void AddCompletedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _completed += value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [System.Runtime.CompilerServices.SpecialName]
    public void RemoveCompletedHandler(System.EventHandler<ContextArgs<INotifier>> value) {
        _completed -= value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public Session CurrentSession() {
        return Platform().GetSession();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object Tag() {
        return _tag;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void RaiseStatusChanged(object value) {
        _tag = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsBusy() {
        return ActiveOperation() != null || HasChanges();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool HasChanges() {
        return _hasChanges;
    }
    private void SetHasChanges(bool value) {
        _hasChanges = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ApiError Error() {
        return _error;
    }
    internal void SetResult(ApiError value) {
        _error = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public WelmeVanPlatform Platform() {
        return context;
    }
    private void SetPlatform(WelmeVanPlatform value) {
        context = value;
    }
    protected RequestBase ActiveOperation() {
        return _activeOperation;
    }
    private void SetActiveOperation(RequestBase value) {
        _activeOperation = value;
    }
    /// <summary>
    /// All raising goes through the platform's Dispatch, which receives the handler, this
    /// controller as sender, and the arguments.
    /// </summary>
    protected void Raise(System.EventHandler<ContextArgs<INotifier>> handler, ContextArgs<INotifier> args) {
        Platform().Dispatch<ContextArgs<INotifier>>(handler, this, args);
    }
    protected void Raise<TController>(System.EventHandler<ContextArgs<TController>> handler) where TController : class, INotifier {
        // The 'as' cast yields null inside the arguments when this controller is not a
        // TController.
        Platform().Dispatch<ContextArgs<TController>>(handler, this, new ContextArgs<TController>((object) this as TController));
    }
    protected void RaiseArgs<TArgs>(System.EventHandler<TArgs> handler, TArgs args) where TArgs : System.EventArgs {
        Platform().Dispatch<TArgs>(handler, this, args);
    }
    protected virtual void OnCancelled(ContextArgs<INotifier> args) {
        Raise(_statusChanged, args);
    }
    protected virtual void OnFailed(ContextArgs<INotifier> args) {
        Raise(_progressChanged, args);
    }
    protected virtual void OnCompleted(ContextArgs<INotifier> args) {
        Raise(_errorRaised, args);
    }
    protected virtual void OnSucceeded(ContextArgs<INotifier> args) {
        Raise(_completed, args);
    }
    /// <summary>
    /// Starts the given request with no callback. Any previously active request is cancelled first
    /// by StartWith.
    /// </summary>
    protected void CancelOperation(RequestBase request) {
        if (request == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582796820));
        }
        StartWith((OperationCallback) null, (object) null, request);
    }
    /// <summary>
    /// Runs the callback with no request, so ActiveOperation becomes null and no finish event will
    /// follow.
    /// </summary>
    protected void Start(OperationCallback callback, object state) {
        if (callback == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582800501));
        }
        StartWith(callback, state, (RequestBase) null);
    }
    /// <summary>
    /// Order: cancel and unhook the previous request, hook the new one, reset state, notify
    /// OnStart, run the callback, hand the request to the platform, then raise the OnCompleted
    /// handlers. Hooking happens before AuthenticateUser so a finish reported during that call
    /// still reaches HandleFinished.
    /// </summary>
    protected void StartWith(OperationCallback callback, object state, RequestBase request) {
        if (callback == null && request == null) {
            throw new System.InvalidOperationException(StringTable2.Get(-582783266));
        }
        // The old request is cancelled and unhooked, so its later finish event no longer reaches
        // this controller.
        if (ActiveOperation() != null) {
            RequestBase current = ActiveOperation();
            current.Cancel2(new ApiError(StringTable2.Get(-582783350), ResultCode.RequestCancelled));
            current.RemoveSucceededHandler(new System.EventHandler<SessionWrapper>(HandleFinished));
        }
        if (request != null) {
            request.AddSucceededHandler(new System.EventHandler<SessionWrapper>(HandleFinished));
            // Lets the request call Track and Untrack on this controller, which drive HasChanges
            // and IsBusy.
            request.SetObserver((IChangeTracker) this);
        }
        SetActiveOperation(request);
        SetResult((ApiError) null);
        OnStart(request, (ApiError) null);
        if (callback != null) {
            callback(this, request, state);
        }
        if (request != null) {
            Platform().AuthenticateUser(request);
        }
        OnCompleted(new ContextArgs<INotifier>(this));
    }
    /// <summary>
    /// Throws InvalidOperationException when nothing is active. Otherwise the cancel error goes to
    /// the request, and the result arrives later through HandleFinished as FinishedWithCancel.
    /// </summary>
    public void Cancel() {
        if (ActiveOperation() != null) {
            ActiveOperation().Cancel2(new ApiError(StringTable2.Get(-582783407), ResultCode.RequestCancelled));
            return;
        }
        throw new System.InvalidOperationException(StringTable2.Get(-582783438));
    }
    public System.Collections.IEnumerator GetEnumerator() {
        return CoroutineHelper.CreateFrameWaiter(this, Platform().GetTimeout());
    }
    /// <summary>
    /// Ignores events whose IsFinished is false. A finished event always unhooks its source first,
    /// then throws if that source is no longer the active request.
    /// </summary>
    private void HandleFinished(object sender, SessionWrapper e) {
        if (e.IsFinished()) {
            e.GetSource().RemoveSucceededHandler(new System.EventHandler<SessionWrapper>(HandleFinished));
            if (e.GetSource() == ActiveOperation()) {
                // Cancel and failure pass the event's ApiError along, while success passes null. A
                // finished status other than these three only unhooks the source.
                if (e.GetStatus() == JobState.FinishedWithCancel) {
                    FinishCancelled(ActiveOperation(), e.GetProfile());
                } else if (e.GetStatus() == JobState.FinishedWithFailure) {
                    FinishFailed(ActiveOperation(), e.GetProfile());
                } else if (e.GetStatus() == JobState.FinishedWithSuccess) {
                    FinishSucceeded(e.GetSource(), null);
                }
            } else {
                throw new System.InvalidOperationException(StringTable2.Get(-582783473));
            }
        }
    }
    /// <summary>
    /// Stores the error and notifies OnStart before clearing the active request. The event handlers
    /// then see Error set and ActiveOperation null.
    /// </summary>
    protected void FinishCancelled(RequestBase request, ApiError error) {
        SetResult(error);
        OnStart(ActiveOperation(), Error());
        SetActiveOperation((RequestBase) null);
        OnCancelled(new ContextArgs<INotifier>(this));
    }
    protected void FinishFailed(RequestBase request, ApiError error) {
        SetResult(error);
        OnStart(ActiveOperation(), Error());
        SetActiveOperation((RequestBase) null);
        OnFailed(new ContextArgs<INotifier>(this));
    }
    /// <summary>
    /// Unlike the other two, this passes the given request to OnStart with a null error.
    /// </summary>
    protected void FinishSucceeded(RequestBase request, ApiError error) {
        SetResult(error);
        OnStart(request, (ApiError) null);
        SetActiveOperation((RequestBase) null);
        OnSucceeded(new ContextArgs<INotifier>(this));
    }
    /// <summary>
    /// Marks the controller busy while a tracked request has pending changes, until Untrack resets
    /// the flag.
    /// </summary>
    public void Track(RequestBase request, SessionWrapper e) {
        SetHasChanges(true);
    }
    public void Untrack(RequestBase request, SessionWrapper e) {
        SetHasChanges(false);
    }
    /// <summary>
    /// Moves count back by half of limit, stopping at zero. For example, limit 10 and count 12 give
    /// full 5 and a range starting at 7 with limit 10, while count 3 gives 0. Integer division
    /// makes full 4 for limit 9.
    /// </summary>
    protected static LongRange ComputeDelay(ulong count, uint limit) {
        uint full = limit / 2u;
        if (count >= full) {
            count -= full;
        } else {
            count = 0u;
        }
        return new LongRange((long)count, limit);
    }
}
/// <summary>
/// Factory whose raw numbers are always read as decimal through NumberReader.ReadDecimal.
/// </summary>
internal sealed class DecimalValue3 : TypedValue {
    internal DecimalValue3() : base(NumericMode.AsDecimal) {
    }
    public override object WriteRaw(string value) {
        return NumberReader.ReadDecimal(this, value);
    }
}
/// <summary>
/// Same reading rule as LongValue, but built on TypedValue, so TypedValue.Create can return it for
/// the AsInt64 mode.
/// </summary>
internal sealed class Int64Value : TypedValue {
    internal Int64Value() : base(NumericMode.AsInt64) {
    }
    public override object WriteRaw(string value) {
        return NumberReader.ReadLong(this, value);
    }
}
