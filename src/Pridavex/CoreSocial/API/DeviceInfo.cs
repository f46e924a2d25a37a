/*
 * Models a client device: identifier, host, SDK and OS names, OS version, state, state text and
 * active flag, plus a user name and model filled in on demand. Instances come from three sources:
 * constructors that copy another device and overlay a value bag, the bag reader alone, or static
 * factories. The factories probe the local machine through PlatformInfo first and fall back to
 * Environment and network interfaces. WriteTo binds the fields to a command session under the keys
 * the bag reader consumes, and Write adds state, state text and the active flag. Two static
 * overrides are shared by every instance and change what ResolveUserName and ResolveModel store.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

internal sealed class DeviceInfo : NamedObject, IEquatable<DeviceInfo>
{
    /// <summary>
    /// When non-null, ResolveUserName stores this as the user name and skips the platform token
    /// lookup, leaving the identifier untouched.
    /// </summary>
    private static string _overrideIdentifier;
    /// <summary>
    /// When non-null, ResolveModel stores this as the model instead of calling LookupModel.
    /// </summary>
    private static string _overrideName;

    private String      _identifier;
    private String      _model;
    private String      _userName;
    private String      _hostName;
    private String      _osName;
    private Version     _osVersion;
    private String      _sdkName;
    /// <summary>
    /// Holds the enum's default value until a constructor, ApplyStatus, the bag reader or a factory
    /// sets it.
    /// </summary>
    private Pridavex.CoreSocial.API.Model.DeviceState _state;
    private String      _stateText;
    private bool        _isActive;

    /// <summary>
    /// The identifier argument becomes the base NamedObject name, not _identifier, which stays
    /// null; the factories pass null here and call SetIdentifier afterwards.
    /// </summary>
    internal DeviceInfo(String identifier, bool isActive) : base(identifier)
    {
        this.SetActive(isActive);
    }

    internal DeviceInfo(DeviceInfo source, IValueBag values, bool isActive) : this(source, values, 0, isActive)
    {
    }

    /// <summary>
    /// The base name is read from the bag under the same key WriteTo uses for the name. Order
    /// matters: fields are copied from source, then ApplyStatus may replace the state, then keys
    /// present in values overwrite those, and finally isActive wins over both. For example, status
    /// 201 with a bag that holds a state key ends with the bag's parsed state, not Created. The
    /// chained constructor passes status 0, which ApplyStatus ignores.
    /// </summary>
    internal DeviceInfo(DeviceInfo source, IValueBag values, int status, bool isActive)
        : base((values != null) ? values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582797173), (string)null).__nbc1cd1113cdeb30ac7da2e22() : null)
    {
        if (source != null)
        {
            this.SetIdentifier(source.GetIdentifier());
            SetHostName(source.GetHostName());
            SetSdkName(source.GetSdkName());
            SetOsName(source.GetOsName());
            this.SetOsVersion(source.GetOsVersion());
            this.SetState(source.GetState());
            this.SetModel(source.GetModel());
            SetUserName(source.GetUserName());
            SetStateText(source.GetStateText());
            this.SetActive(source.IsActive());
        }
        this.ApplyStatus((HttpStatusCode)status);

        if (values != null)
        {
            __n2c7cb0a2f44687add4f29907(values);
        }
        this.SetActive(isActive);
    }

    /// <summary>
    /// Rejects a null or empty identifier with ArgumentNullException; the base name stays null and
    /// the state keeps its default because nothing sets it here.
    /// </summary>
    internal DeviceInfo(String identifier, String hostName, String sdkName, String osName, Version osVersion, bool isActive) : base((string)null)
    {
        if (string.IsNullOrEmpty(identifier))
        {
            throw new ArgumentNullException(StringTable2.art(-582809456));
        }
        this.SetIdentifier(identifier);
        SetHostName(hostName);
        SetSdkName(sdkName);
        SetOsName(osName);
        this.SetOsVersion(osVersion);
        this.SetActive(isActive);
    }

    /// <summary>
    /// Maps 200 to Verified and 201 to Created; every other code, including 0, keeps the current
    /// state, such as one copied from a source device.
    /// </summary>
    private void ApplyStatus(HttpStatusCode status)
    {
        if (status == HttpStatusCode.OK)
        {
            this.SetState(Pridavex.CoreSocial.API.Model.DeviceState.Verified);
        }
        else if (status == HttpStatusCode.Created)
        {
            this.SetState(Pridavex.CoreSocial.API.Model.DeviceState.Created);
        }
    }

    internal String GetIdentifier()
    {
        return _identifier;
    }

    private void SetIdentifier(String value)
    {
        _identifier = value;
    }

    internal string GetModel()
    {
        return _model;
    }

    private void SetModel(String value)
    {
        _model = value;
    }

    internal string GetUserName()
    {
        return _userName;
    }

    private void SetUserName(String value)
    {
        _userName = value;
    }

    public String GetHostName()
    {
        return _hostName;
    }

    private void SetHostName(String value)
    {
        _hostName = value;
    }

    public String GetOsName()
    {
        return _osName;
    }

    private void SetOsName(String value)
    {
        _osName = value;
    }

    public Version GetOsVersion()
    {
        return _osVersion;
    }

    private void SetOsVersion(Version value)
    {
        _osVersion = value;
    }

    public String GetSdkName()
    {
        return _sdkName;
    }

    private void SetSdkName(String value)
    {
        _sdkName = value;
    }

    internal Pridavex.CoreSocial.API.Model.DeviceState GetState()
    {
        return _state;
    }

    internal void SetState(Pridavex.CoreSocial.API.Model.DeviceState value)
    {
        _state = value;
    }

    /// <summary>
    /// Enum ToString yields the name, or the number for an undefined value, so this is never empty;
    /// WriteTo binds it under the state key.
    /// </summary>
    internal String GetStateLabel()
    {
        return GetState().ToString();
    }

    internal string GetStateText()
    {
        return _stateText;
    }

    private void SetStateText(String value)
    {
        _stateText = value;
    }

    internal bool IsActive()
    {
        return _isActive;
    }

    internal void SetActive(bool value)
    {
        _isActive = value;
    }

    /// <summary>
    /// Passes InvariantCulture to NamesEqual, while Equals compares OS names with
    /// InvariantCultureIgnoreCase.
    /// </summary>
    public bool MatchesIdentifier(string identifier)
    {
        return NamedObject.NamesEqual(this.GetIdentifier(), identifier, StringComparison.InvariantCulture);
    }

    internal bool HasHostName()
    {
        return !String.IsNullOrEmpty(GetHostName());
    }

    internal bool HasIdentifier()
    {
        return !String.IsNullOrEmpty(this.GetIdentifier());
    }

    internal bool HasOsName()
    {
        return !String.IsNullOrEmpty(GetOsName());
    }

    internal bool HasUserName()
    {
        return !String.IsNullOrEmpty(GetUserName());
    }

    internal bool HasModel()
    {
        return !String.IsNullOrEmpty(this.GetModel());
    }

    /// <summary>
    /// Overlays only the keys present in dict, so missing keys keep whatever the constructor or a
    /// source device set; a null dict throws ArgumentNullException. These keys are the ones WriteTo
    /// binds, apart from the name key, which only the constructor's base call reads.
    /// </summary>
    internal override void __n2c7cb0a2f44687add4f29907(IValueBag dict)
    {
        if (dict == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582809266));
        }

        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809501)))
        {
            this.SetIdentifier(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809501)).__nbc1cd1113cdeb30ac7da2e22());
        }
        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582804685)))
        {
            SetHostName(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582804685)).__nbc1cd1113cdeb30ac7da2e22());
        }
        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809490)))
        {
            SetSdkName(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809490)).__nbc1cd1113cdeb30ac7da2e22());
        }
        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809478)))
        {
            SetOsName(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809478)).__nbc1cd1113cdeb30ac7da2e22());
        }
        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809528)))
        {
            this.SetOsVersion(ClientDefaults.ParseVersion(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809528)).__nbc1cd1113cdeb30ac7da2e22()));
        }
        // ParseState turns unrecognised text into Unknown instead of throwing, so a bad state
        // value does not abort the rest of the overlay.
        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582808960)))
        {
            this.SetState(DeviceInfo.ParseState(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582808960)).__nbc1cd1113cdeb30ac7da2e22()));
        }
        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809507)))
        {
            SetStateText(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809507)).__nbc1cd1113cdeb30ac7da2e22());
        }
        if (dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809542)))
        {
            this.SetActive(dict.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809542)).__nbc1cd1113cdeb30ac7da2e22());
        }
    }

    /// <summary>
    /// Binds only the basic fields, without state, state text or the active flag; Write is the
    /// override that includes them.
    /// </summary>
    internal override void __n2c7cb0a2f44687add4f29907(ICommandSession session)
    {
        this.WriteTo(session, false);
    }

    /// <summary>
    /// Inside the scope opened by __n8dafb2a7d53b4bbfbf9d8097, the identifier, SDK name and OS name
    /// are always bound, even when null. The name, host name and OS version are bound only when
    /// present. With includeExtendedInformation, the state label and active flag are always added,
    /// and state text only when it is non-empty.
    /// </summary>
    internal void WriteTo(ICommandSession session, bool includeExtendedInformation)
    {
        IKeyedBinder binder = (IKeyedBinder)session;
        using (((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097())
        {
            if (this.HasName())
            {
                binder.BindNamed(StringTable2.art(-582797173), __nfc2816b2bacc0563f3ec3d51());
            }

            binder.BindNamed(StringTable2.art(-582809501), this.GetIdentifier());

            if (HasHostName())
            {
                binder.BindNamed(StringTable2.art(-582804685), GetHostName());
            }

            binder.BindNamed(StringTable2.art(-582809490), GetSdkName());
            binder.BindNamed(StringTable2.art(-582809478), GetOsName());
            if (this.GetOsVersion() != null)
            {
                binder.BindNamed(StringTable2.art(-582809528), this.GetOsVersion().ToString());
            }
            if (includeExtendedInformation)
            {
                binder.BindNamed(StringTable2.art(-582808960), GetStateLabel());
                if (!string.IsNullOrEmpty(GetStateText()))
                {
                    binder.BindNamed(StringTable2.art(-582809507), GetStateText());
                }
                binder.BindNamed(StringTable2.art(-582809542), IsActive());
            }
        }
    }

    internal override void Write(ICommandSession session)
    {
        this.WriteTo(session, true);
    }

    /// <summary>
    /// The two special strings are compared case-insensitively before Enum.Parse and map to
    /// Verified and Freed. Anything else is parsed as an enum name ignoring case, and Enum.Parse
    /// also accepts numeric text. Null or unknown text throws, and the catch turns that into
    /// Unknown.
    /// </summary>
    private static Pridavex.CoreSocial.API.Model.DeviceState ParseState(String stateString)
    {
      if (string.Compare(stateString, StringTable2.art(-582809583), StringComparison.InvariantCultureIgnoreCase) == 0)
      {
        return Pridavex.CoreSocial.API.Model.DeviceState.Verified;
      }
      if (string.Compare(stateString, StringTable2.art(-582807583), StringComparison.InvariantCultureIgnoreCase) == 0)
      {
        return Pridavex.CoreSocial.API.Model.DeviceState.Freed;
      }

      try
      {
        return (Pridavex.CoreSocial.API.Model.DeviceState) Enum.Parse(typeof(Pridavex.CoreSocial.API.Model.DeviceState), stateString, true);
      }
      catch
      {
        return Pridavex.CoreSocial.API.Model.DeviceState.Unknown;
      }
    }

    /// <summary>
    /// With no override, the platform supplies the user name and an out token; a non-empty token
    /// also replaces the identifier, while a null or empty one leaves it as is.
    /// </summary>
    internal void ResolveUserName()
    {
        if (_overrideIdentifier != null)
        {
            SetUserName(_overrideIdentifier);
            return;
        }

        string token;
        SetUserName(ReadAuthToken(out token));
        if (!String.IsNullOrEmpty(token))
        {
            this.SetIdentifier(token);
        }
    }

    /// <summary>
    /// LookupModel returns null, so without an override the model is cleared, just as ClearModel
    /// does.
    /// </summary>
    internal void ResolveModel()
    {
        if (_overrideName != null)
        {
            this.SetModel(_overrideName);
            return;
        }
        this.SetModel(LookupModel());
    }

    internal void ClearModel()
    {
        this.SetModel(null);
    }

    internal void ClearUserName()
    {
        SetUserName(null);
    }

    internal static void SetOverrideIdentifier(string value)
    {
        _overrideIdentifier = value;
    }

    internal static void SetOverrideName(string value)
    {
        _overrideName = value;
    }

    /// <summary>
    /// Starts with the identifier, or fixed placeholder text when it is null or empty, then adds
    /// name, host, SDK, OS name, OS version and state, skipping empty ones. The state text is never
    /// empty, so at least one part is always added and ClosePart always appends ')'. For example,
    /// with only host and state non-empty the result is identifier, opening text, host, separator,
    /// state, ')'.
    /// </summary>
    internal string BuildDescription(string format, IFormatProvider formatProvider)
    {
        StringBuilder builder = new StringBuilder();
        int partCount = 0;
        if (HasIdentifier())
        {
            builder.Append(this.GetIdentifier());
        }
        else
        {
            builder.Append(StringTable2.art(-582807571));
        }
        AppendPart(__nfc2816b2bacc0563f3ec3d51(), builder, ref partCount);
        AppendPart(GetHostName(), builder, ref partCount);
        AppendPart(GetSdkName(), builder, ref partCount);
        AppendPart(GetOsName(), builder, ref partCount);
        AppendPart(GetOsVersion() != null ? GetOsVersion().ToString() : null, builder, ref partCount);
        AppendPart(GetState().ToString(), builder, ref partCount);
        this.ClosePart(builder, partCount);
        return builder.ToString();
    }

    /// <summary>
    /// The first non-empty value is preceded by the opening text and each later one by the
    /// separator; partCount is passed by ref so the caller's count advances and ClosePart knows
    /// whether to close.
    /// </summary>
    private static void AppendPart(string value, StringBuilder builder, ref int partCount)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        if (partCount == 0)
        {
            builder.Append(StringTable2.art(-582807553));
        }
        else
        {
            builder.Append(StringTable2.art(-582802826));
        }
        partCount = partCount + 1;
        builder.Append(value);
    }

    private void ClosePart(StringBuilder builder, int partCount)
    {
        if (partCount > 0)
        {
            builder.Append(')');
        }
    }

    /// <summary>
    /// Devices are equal when identifiers match under MatchesIdentifier, OS names match ignoring
    /// case and OS versions match; Version's == operator compares values and treats two nulls as
    /// equal. Host, SDK, state and active flag are not compared.
    /// </summary>
    public bool Equals(DeviceInfo other)
    {
        if (other == null)
        {
            return false;
        }
        if (object.ReferenceEquals(this, other))
        {
            return true;
        }
        return MatchesIdentifier(other.GetIdentifier())
            && NamedObject.NamesEqual(GetOsName(), other.GetOsName(), StringComparison.InvariantCultureIgnoreCase)
            && GetOsVersion() == other.GetOsVersion();
    }

    public override bool Equals(object obj)
    {
        DeviceInfo other = obj as DeviceInfo;
        return Equals(other);
    }

    public override int GetHashCode()
    {
        // Hashes the identifier alone, a field Equals requires to match; the base hash is used
        // only when the identifier is null.
        if (this.GetIdentifier() != null)
        {
            return this.GetIdentifier().GetHashCode();
        }
        return base.GetHashCode();
    }

    public override string ToString()
    {
        return this.BuildDescription((string)null, (IFormatProvider)null);
    }

    internal static DeviceInfo CreateDefault()
    {
        return CreateWithDefaults(true);
    }

    internal static DeviceInfo CreateWithDefaults(bool isActive)
    {
        DeviceInfo device = new DeviceInfo((string)null, isActive);
        // ResolveDeviceId throws InvalidOperationException when neither the platform nor any
        // network interface yields an identifier, so this factory can fail.
        device.SetIdentifier(ResolveDeviceId());
        device.SetHostName(GetHostNameOrDefault());
        device.SetSdkName(GetDefaultSdkName());
        device.SetOsName(GetDefaultOsName());
        device.SetOsVersion(GetDefaultOsVersion());
        device.SetState(Pridavex.CoreSocial.API.Model.DeviceState.Unknown);
        return device;
    }

    internal static DeviceInfo CreateUnique()
    {
        // The identifier is fixed prefix text plus the current local DateTime tick count, which
        // avoids ResolveDeviceId and its possible exception; the device starts inactive.
        return CreateWithIdentifier(StringTable2.art(-582807612) + DateTime.Now.Ticks.ToString());
    }

    /// <summary>
    /// Uses the same defaults as CreateWithDefaults, except that the caller's identifier is used
    /// and the device starts inactive.
    /// </summary>
    internal static DeviceInfo CreateWithIdentifier(string identifier)
    {
        DeviceInfo device = new DeviceInfo((string)null, false);
        device.SetIdentifier(identifier);
        device.SetHostName(GetHostNameOrDefault());
        device.SetSdkName(GetDefaultSdkName());
        device.SetOsName(GetDefaultOsName());
        device.SetOsVersion(GetDefaultOsVersion());
        device.SetState(Pridavex.CoreSocial.API.Model.DeviceState.Unknown);
        return device;
    }

    /// <summary>
    /// Builds the device without probing the machine: fixed SDK text, OS version 7.0, no host name,
    /// state Unknown, inactive.
    /// </summary>
    internal static DeviceInfo CreateFromIdentifierAndOs(string identifier, string osName)
    {
        DeviceInfo device = new DeviceInfo((string)null, false);
        device.SetIdentifier(identifier);
        device.SetSdkName(StringTable2.art(-582807591));
        device.SetState(Pridavex.CoreSocial.API.Model.DeviceState.Unknown);
        device.SetOsName(osName);
        device.SetOsVersion(new Version(7, 0));
        return device;
    }

    /// <summary>
    /// Prefers the platform device id, then the hashed interface value; if both are null or empty
    /// it throws rather than return an empty identifier.
    /// </summary>
    private static string ResolveDeviceId()
    {
        string deviceId = PlatformInfo.GetDeviceId();
        if (!string.IsNullOrEmpty(deviceId))
        {
            return deviceId;
        }
        string hashedMac = GetHashedMacAddress();
        if (!string.IsNullOrEmpty(hashedMac))
        {
            return hashedMac;
        }
        throw new InvalidOperationException(StringTable2.art(-582807621));
    }

    internal static string GetHashedMacAddress()
    {
        return ComputeInterfaceHash(0);
    }

    internal static string GetHashedHardwareId()
    {
        return ComputeInterfaceHash(1);
    }

    static string ComputeInterfaceHash(byte hashType)
    {
        // The first interface that is up, is not loopback or a tunnel and has a physical address is
        // used, so the result depends on enumeration order.
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up
                && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && nic.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                && nic.GetPhysicalAddress().GetAddressBytes().Length > 0)
            {
                return HashInterface(nic, hashType);
            }
        }
        // On macOS or Unix a second pass takes the first Ethernet-type interface without checking
        // its status or address length; if that also finds nothing, null is returned.
        if (Environment.OSVersion.Platform == PlatformID.MacOSX || Environment.OSVersion.Platform == PlatformID.Unix)
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet || nic.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet || nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit)
                {
                    return HashInterface(nic, hashType);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Type 0 hashes the lowercased machine name, local user name, interface id and Base64 physical
    /// address joined by a separator. Type 1 hashes the formatted MAC address, other separator text
    /// and the user name. Both callers pass only 0 or 1, and any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    static string HashInterface(NetworkInterface nic, byte hashType)
    {
        if (nic == null)
        {
            return null;
        }

        string toHashString;

        switch (hashType)
        {
            case 0:
                toHashString = string.Concat(new string[]
                {
                    Environment.MachineName.ToLowerInvariant(),
                    StringTable2.art(-582800642),
                    GetLocalUserName(),
                    StringTable2.art(-582800642),
                    nic.Id,
                    StringTable2.art(-582800642),
                    Convert.ToBase64String(nic.GetPhysicalAddress().GetAddressBytes())
                });
                break;
            case 1:
                toHashString = FormatMacAddress(nic.GetPhysicalAddress().GetAddressBytes()) + StringTable2.art(-582807653) + GetLocalUserName();
                break;
            default:
                throw new ArgumentOutOfRangeException(StringTable2.art(-582808991), StringTable2.art(-582807709));
        }
        return ComputeHash(toHashString);
    }

    /// <summary>
    /// Reads exactly bytes 0 to 5 into the format text, so the address needs at least six bytes or
    /// indexing throws IndexOutOfRangeException.
    /// </summary>
    static string FormatMacAddress(byte[] addressBytes)
    {
        string macFormat = StringTable2.art(-582807690);
        return string.Format(macFormat,
            addressBytes[0],
            addressBytes[1],
            addressBytes[2],
            addressBytes[3],
            addressBytes[4],
            addressBytes[5]);
    }

    /// <summary>
    /// Computes SHA-1 over the UTF-8 bytes and returns it as Base64: the 20-byte digest always
    /// gives 28 characters, ending in one '=' of padding.
    /// </summary>
    static string ComputeHash(string inputString)
    {
        if (inputString == null)
        {
            return null;
        }

        using (SHA1 sha1 = new SHA1Managed())
        {
            byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(inputString));
            return Convert.ToBase64String(hash);
        }
    }

    internal static string GetLocalUserName()
    {
        string machineName = Environment.MachineName;
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        string currentUsername = identity == null ? string.Empty : identity.Name;

        if (currentUsername.StartsWith(machineName, StringComparison.InvariantCultureIgnoreCase))
        {
            return currentUsername.Substring(machineName.Length + 1);
        }

        return currentUsername;
    }

    internal static string GetHostNameOrDefault()
    {
        string name = PlatformInfo.GetDeviceName();
        if (!string.IsNullOrEmpty(name))
        {
            return name;
        }
        return Environment.MachineName;
    }

    private static string GetDefaultSdkName()
    {
        string str = PlatformInfo.GetDeviceModel();
        if (!string.IsNullOrEmpty(str))
        {
            return str;
        }
        return StringTable2.art(-582807770);
    }

    /// <summary>
    /// Uses the platform value first; otherwise fixed text chosen by
    /// Environment.OSVersion.Platform, with every platform other than MacOSX and Unix getting the
    /// default text.
    /// </summary>
    private static string GetDefaultOsName()
    {
        string str = PlatformInfo.GetOperatingSystem();
        if (!string.IsNullOrEmpty(str))
        {
            return str;
        }
        PlatformID platform = Environment.OSVersion.Platform;
        switch (platform)
        {
            case PlatformID.MacOSX:
                return StringTable2.art(-582807753);
            case PlatformID.Unix:
                return StringTable2.art(-582807808);
            default:
                return StringTable2.art(-582807796);
        }
    }

    private static Version GetDefaultOsVersion()
    {
        Version version = PlatformInfo.GetOsVersion();
        if (version != null)
        {
            return version;
        }
        return Environment.OSVersion.Version;
    }

    private static string LookupModel()
    {
        return null;
    }

    /// <summary>
    /// When the platform returns null, token is reset to null so whatever the platform call left in
    /// it is not used by ResolveUserName.
    /// </summary>
    static string ReadAuthToken(out string token)
    {
        string result = PlatformInfo.GetAuthToken(out token);
        if (result != null)
        {
            return result;
        }

        token = null;
        return null;
    }
}
