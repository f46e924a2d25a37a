/*
 * Exposes the system network-address-change notification as an instance event carrying
 * ContextEventArgs, and reports current network availability on demand.
 */
using System;
using System.Net.NetworkInformation;

internal sealed class NetworkMonitor : IUserSignal
{
    private EventHandler<ContextEventArgs> networkAddressChanged;

    public NetworkMonitor()
    {
    }
    
    public event EventHandler<ContextEventArgs> NetworkAddressChanged
    {
        add
        {
            this.networkAddressChanged = (EventHandler<ContextEventArgs>) Delegate.Combine(this.networkAddressChanged, value);
            // Unsubscribing first keeps this instance attached to the static system event at most
            // once, however many handlers are added.
            NetworkChange.NetworkAddressChanged -= this.OnNetworkAddressChanged;
            NetworkChange.NetworkAddressChanged += this.OnNetworkAddressChanged;
        }
        remove
        {
            this.networkAddressChanged = (EventHandler<ContextEventArgs>) Delegate.Remove(this.networkAddressChanged, value);
            // Detaches from the system event only once no handlers remain.
            if (this.networkAddressChanged == null)
            {
                NetworkChange.NetworkAddressChanged -= this.OnNetworkAddressChanged;
            }
        }
    }
    
    public bool IsNetworkAvailable
    {
        // Queried afresh on every read; nothing is cached.
        get { return NetworkInterface.GetIsNetworkAvailable(); }
    }
    
    private void OnNetworkAddressChanged(object sender, EventArgs e)
    {
        // The system sender and arguments are dropped; handlers receive this monitor both as
        // sender and inside the event arguments.
        EventRaiser.Raise<ContextEventArgs>(this.networkAddressChanged, this, new ContextEventArgs(this));
    }
}
