/*
 * Answers platform questions from Application.platform: whether the runtime is supported, device
 * id, name and model, the OS name and version, an auth token and the data path. Most methods
 * return null for platforms they do not list. Some Android paths throw InvalidOperationException.
 */
using System;
using System.Security.Authentication;
using UnityEngine;

internal static class PlatformInfo
{

    /// <summary>
    /// Throws unless the platform is one of the supported ones. After that, only Android goes on to
    /// ExecuteOnAndroid, which throws.
    /// </summary>
    internal static void ExecuteIfSupported(PackageInfo2 value, LocalizedAsset asset)
    {
        if (!IsSupportedPlatform())
        {
            throw new InvalidOperationException(StringTable2.Get(-582794318));
        }
        RuntimePlatform platform = Application.platform;
        if (platform != RuntimePlatform.Android)
        {
            return;
        }
        ExecuteOnAndroid(value);
    }

    internal static bool IsSupportedPlatform()
    {
        RuntimePlatform platform = Application.platform;
        // Exactly four platforms count as supported, and two of them are editors.
        return platform == RuntimePlatform.BlackBerryPlayer || platform == RuntimePlatform.WP8Player || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor;
    }

    internal static bool IsWebPlatform()
    {
        return Application.platform == RuntimePlatform.BlackBerryPlayer;
    }

    public static string GetDeviceId()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.WP8Player:
                // iPhone and WP8 use Unity's own unique identifier, while Android goes to
                // GetAndroidDeviceId, which throws.
                return UnityEngine.SystemInfo.deviceUniqueIdentifier;
            case RuntimePlatform.Android:
                return GetAndroidDeviceId();
            case RuntimePlatform.BlackBerryPlayer:
                return StringTable2.Get(-582807653);
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXDashboardPlayer:
            case RuntimePlatform.LinuxPlayer:
                // Desktop players join a looked-up prefix to a hashed hardware id, and all other
                // platforms use a hashed MAC address. If hashing fails for any reason, each branch
                // returns its own fixed fallback string instead of throwing.
                try
                {
                    return StringTable2.Get(-582794344) + DeviceInfo.GetHashedHardwareId();
                }
                catch (Exception)
                {
                    return StringTable2.Get(-582794388);
                }
            default:
                try
                {
                    return StringTable2.Get(-582794344) + DeviceInfo.GetHashedMacAddress();
                }
                catch (Exception)
                {
                    return StringTable2.Get(-582794417);
                }
        }
    }

    private static void ExecuteOnAndroid(PackageInfo2 value)
    {
        throw new InvalidOperationException(StringTable2.Get(-582794449));
    }

    private static string GetAndroidDeviceId()
    {
        throw new InvalidOperationException(StringTable2.Get(-582794559));
    }

    /// <summary>
    /// Only on BlackBerryPlayer is a signature produced, with its second part returned through the
    /// out value. An AuthenticationException passes through unchanged, and any other failure
    /// becomes an InvalidOperationException. Every other platform returns null and sets the out
    /// value to null.
    /// </summary>
    public static string GetAuthToken(out string value)
    {
        string result;
        if (Application.platform == RuntimePlatform.BlackBerryPlayer)
        {
            try
            {
                result = SignatureHelper.Sign(out value);
            }
            catch (AuthenticationException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new InvalidOperationException(StringTable2.Get(-582794581));
            }
            return result;
        }
        value = null;
        return null;
    }

    /// <summary>
    /// Only the three mobile platforms listed report a device name. The same holds for the model
    /// below.
    /// </summary>
    public static string GetDeviceName()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
            case RuntimePlatform.BlackBerryPlayer:
                return UnityEngine.SystemInfo.deviceName;
            default:
                return null;
        }
    }

    public static string GetDeviceModel()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
            case RuntimePlatform.BlackBerryPlayer:
                return UnityEngine.SystemInfo.deviceModel;
            default:
                return null;
        }
    }

    public static string GetOperatingSystem()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                return UnityEngine.SystemInfo.operatingSystem;
            case RuntimePlatform.Android:
                return StringTable2.Get(-582802383);
            case RuntimePlatform.BlackBerryPlayer:
                // The OS string has its trailing version removed, so "OS 10.2" becomes "OS". A
                // string made only of digits and dots becomes an empty string, not null, so the
                // fallback is used only for a null or empty input.
                return StripVersion(UnityEngine.SystemInfo.operatingSystem) ?? StringTable2.Get(-582794648);
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.OSXDashboardPlayer:
                return StringTable2.Get(-582807753);
            default:
                return null;
        }
    }

    public static Version GetOsVersion()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                // iPhone and Android parse the whole OS string and let parse errors propagate.
                // BlackBerry reads only a trailing version and falls back to 0.9 when none can be
                // read.
                return ParseVersion(UnityEngine.SystemInfo.operatingSystem);
            case RuntimePlatform.BlackBerryPlayer:
                return ParseTrailingVersion(UnityEngine.SystemInfo.operatingSystem) ?? new Version(0, 9);
            default:
                return null;
        }
    }

    public static string GetDataPath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// Walks back from the end over digits and dots, then cuts them off and trims. A string with no
    /// trailing version is returned unchanged.
    /// </summary>
    private static string StripVersion(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        int i = value.Length;
        while (i > 0 && (char.IsDigit(value[i - 1]) || value[i - 1] == '.'))
        {
            i--;
        }
        if (i != value.Length)
        {
            return value.Substring(0, i).Trim();
        }
        return value;
    }

    /// <summary>
    /// Returns the trailing run of digits and dots as a Version. "OS 10.2" gives 10.2. A tail
    /// shorter than three characters, such as "10", gives null, and so does a tail that Version
    /// cannot parse, such as "100", which has only one part.
    /// </summary>
    private static Version ParseTrailingVersion(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        int i = value.Length;
        while (i > 0 && (char.IsDigit(value[i - 1]) || value[i - 1] == '.'))
        {
            i--;
        }
        Version result;
        if (i != value.Length)
        {
            string text = value.Substring(i);
            if (text.Length < 3)
            {
                return null;
            }
            try
            {
                result = new Version(text);
                return result;
            }
            catch
            {
                result = null;
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes a final parenthesised part together with the one character before its '(', then
    /// parses the trailing digits and dots. "OS 9.1 (x)" becomes "OS 9.1" and then 9.1. Unlike the
    /// trailing parser, nothing is caught, so a tail with no digits makes the Version constructor
    /// throw.
    /// </summary>
    private static Version ParseVersion(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new InvalidOperationException(StringTable2.Get(-582794626));
        }
        value = value.Trim();
        int i = value.Length;
        if (i > 0 && value[i - 1] == ')')
        {
            int num = value.LastIndexOf('(');
            if (num > 0)
            {
                value = value.Substring(0, num - 1);
            }
        }
        i = value.Length;
        while (i > 0 && (char.IsDigit(value[i - 1]) || value[i - 1] == '.'))
        {
            i--;
        }
        string value2 = value.Substring(i);
        return new Version(value2);
    }
}
