/*
 * Carries a device and the platform object that raised an event about it; both are required at
 * construction and exposed read-only, because the setters are private.
 */
using System;

internal sealed class DeviceEventArgs : EventArgs
{
    private WelmeVanPlatform _source;
    private DeviceInfo              _device;

    internal DeviceEventArgs(WelmeVanPlatform source, DeviceInfo device)
    {
        // Null for either argument throws ArgumentNullException, so GetSource and GetDevice never
        // return null.
        if (source == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807778));
        }
        if (device == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807829));
        }
        SetSource(source);
        SetDevice(device);
    }

    public WelmeVanPlatform GetSource()
    {
        return _source;
    }

    private void SetSource(WelmeVanPlatform value)
    {
        _source = value;
    }

    internal DeviceInfo GetDevice()
    {
        return _device;
    }

    private void SetDevice(DeviceInfo value)
    {
        _device = value;
    }
}
