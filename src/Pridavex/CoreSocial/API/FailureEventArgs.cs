using System;

internal sealed partial class FailureEventArgs : EventArgs
{
    private INotifier m_Session;
    private Exception m_Exception;

    internal FailureEventArgs(WelmeVanPlatform account, INotifier session, Exception exception)
    {
        if (account == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807778));
        }
        if (exception == null)
        {
            throw new ArgumentNullException("exception");
        }
        SetAccount(account);
        SetSession(session);
        SetException(exception);
    }

    public WelmeVanPlatform GetAccount()
    {
        return m_Account;
    }

    private void SetAccount(WelmeVanPlatform value)
    {
        m_Account = value;
    }

    public INotifier GetSession()
    {
        return m_Session;
    }

    private void SetSession(INotifier value)
    {
        m_Session = value;
    }

    public Exception GetException()
    {
        return m_Exception;
    }

    private void SetException(Exception value)
    {
        m_Exception = value;
    }
}
