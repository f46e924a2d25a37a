/*
 * Refreshable status entry bound to one platform. It is enabled while the session is notifying,
 * and its label formats the request context's name when there is one, or uses a fixed string
 * otherwise. Activate and Refresh forward to the platform's authentication start and end handlers.
 */
using System;

internal sealed partial class StatusItem : IRefreshable
{
	internal StatusItem(WelmeVanPlatform platform)
	{
		if (platform == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582807778));
		}
		this.platform = platform;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public bool IsEnabled()
	{
		return platform.GetSession().IsNotifying();
	}

	public string GetTooltip()
	{
		return null;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public string GetLabel()
	{
		if (platform.GetRequestContext().HasName())
		{
            return string.Format(StringTable2.Get(-582808381), platform.GetRequestContext().GetName());
		}
        return StringTable2.Get(-582808392);
	}

	public void Activate()
	{
		platform.OnAuthenticationStarted();
	}

	public void Refresh()
	{
		platform.OnAuthenticationEnded();
	}
}
