/*
 * Keeps the list of resource entries from the most recent load, together with the search settings
 * (filter, tags, tag match mode, locale) of the request that produced it. AddItem builds a
 * ProductSearchRequest from platform state and passes it to CancelOperation. The Local source
 * takes a separate path: LoadLocal fills the entries from the friend service and reports success.
 * OnStart copies the request's settings into the fields, and OnSucceeded raises itemChanged after
 * the base handling. Lookups scan the current array in order and return the first match or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[DefaultMember("Item")]
internal sealed class ContentCatalog : ScopedItemBase, INotifier, IDisposableState, IItemNotifier
{
	/// <summary>
	/// Raised from OnSucceeded once a load has finished; the add and remove methods change it under
	/// the instance lock.
	/// </summary>
	private EventHandler<ContextArgs<IItemNotifier>> itemChanged;
	private ResourceEntry[] entries;
	private ItemSource filter;
	private string[] tags;
	private RequirementMode tagMatchMode;
	private string locale;
	public ContentCatalog(WelmeVanPlatform platform)
		: base(platform)
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddItemChangedHandler(EventHandler<ContextArgs<IItemNotifier>> handler)
	{
		itemChanged = (EventHandler<ContextArgs<IItemNotifier>>)Delegate.Combine(itemChanged, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveItemChangedHandler(EventHandler<ContextArgs<IItemNotifier>> handler)
	{
		itemChanged = (EventHandler<ContextArgs<IItemNotifier>>)Delegate.Remove(itemChanged, handler);
	}

	public ResourceEntry[] Entries()
	{
		return entries;
	}

	private void SetEntries(ResourceEntry[] value)
	{
		entries = value;
	}

	protected override NamedObject[] GetBindingItems()
	{
		return Entries();
	}

	public ItemSource Filter()
	{
		return filter;
	}

	private void SetFilter(ItemSource value)
	{
		filter = value;
	}

	public string[] Tags()
	{
		return tags;
	}

	private void SetTags(string[] value)
	{
		tags = value;
	}

	public RequirementMode TagMatchMode()
	{
		return tagMatchMode;
	}

	private void SetTagMatchMode(RequirementMode value)
	{
		tagMatchMode = value;
	}

	public string Locale()
	{
		return locale;
	}

	private void SetLocale(string value)
	{
		locale = value;
	}

	/// <summary>
	/// The base hands over the loaded list, which is converted to an array and replaces the
	/// previous entries entirely.
	/// </summary>
	protected override void LoadBindings(IList items)
	{
		SetEntries(ScopedItemBase.ToArrayFromList<ResourceEntry>(items));
	}

	public ResourceEntry GetItem(string id)
	{
		return FindById(id);
	}

	/// <summary>
	/// A true matchDigest uses DigestMatches and a false one uses DigestEquals; both return the
	/// first entry that passes.
	/// </summary>
	public ResourceEntry GetItem(string key, bool matchDigest)
	{
		if (matchDigest)
		{
			return FindByDigestMatch(key);
		}
		return FindByDigest(key);
	}

	/// <summary>
	/// Returns null when nothing has been loaded yet or no id matches; if ids repeat, the earliest
	/// entry wins.
	/// </summary>
	private ResourceEntry FindById(string id)
	{
		ResourceEntry[] items = Entries();
		if (items != null)
		{
			for (int i = 0; i < items.Length; i++)
			{
				ResourceEntry entry = items[i];
				if (entry.IdEquals(id))
				{
					return entry;
				}
			}
		}
		return null;
	}

	private ResourceEntry FindByDigestMatch(string digest)
	{
		ResourceEntry[] items = Entries();
		if (items != null)
		{
			for (int i = 0; i < items.Length; i++)
			{
				ResourceEntry entry = items[i];
				if (entry.DigestMatches(digest))
				{
					return entry;
				}
			}
		}
		return null;
	}

	private ResourceEntry FindByDigest(string digest)
	{
		ResourceEntry[] items = Entries();
		if (items != null)
		{
			for (int i = 0; i < items.Length; i++)
			{
				ResourceEntry entry = items[i];
				if (entry.DigestEquals(digest))
				{
					return entry;
				}
			}
		}
		return null;
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		base.OnStart(request, error);
		// A null request resets every setting to its default: DownloadableContent, an empty tag
		// array, RequiresOneOrMore and no locale.
		if (request != null)
		{
			// The cast assumes the operation is a ProductSearchRequest; any other request type
			// throws InvalidCastException here.
			ProductSearchRequest search = (ProductSearchRequest)request;
			SetFilter(search.GetProductType());
			SetTags(search.GetTags());
			SetTagMatchMode(search.GetTagMatchMode());
			SetLocale(search.GetLocale());
		}
		else
		{
			SetFilter(ItemSource.DownloadableContent);
			SetTags(new string[0]);
			SetTagMatchMode(RequirementMode.RequiresOneOrMore);
			SetLocale(null);
		}
	}

	protected override void OnSucceeded(ContextArgs<INotifier> args)
	{
		base.OnSucceeded(args);
		Raise<IItemNotifier>(this.itemChanged);
	}

	public void LoadLocal()
	{
		// The filter is set before Start so that Filter() already reports Local while
		// LoadLocalEntries runs.
		SetFilter(ItemSource.Local);
		Start(new OperationCallback(LoadLocalEntries), null);
	}

	private void LoadLocalEntries(object sender, RequestBase request, object state)
	{
		// Replaces the entries and calls OnSucceeded directly, so itemChanged fires without any
		// ProductSearchRequest being sent.
		SetEntries(Cancel().GetFriendService().GetLocalEntries());
		OnSucceeded(new ContextArgs<INotifier>(this));
	}

	public void AddItem(ItemSource source)
	{
		AddItem(source, (string)null, (IEnumerable<string>)null, RequirementMode.RequiresOneOrMore);
	}

	public void AddItem(ItemSource source, string itemLocale)
	{
		AddItem(source, itemLocale, (IEnumerable<string>)null, RequirementMode.RequiresOneOrMore);
	}

	public void AddItem(ItemSource source, string itemLocale, IEnumerable<string> itemTags, RequirementMode mode)
	{
		// For Local, the locale, tags and mode arguments are ignored and the settings come from
		// LoadLocal.
		if (source == ItemSource.Local)
		{
			LoadLocal();
			return;
		}

		ProductSearchRequest search = new ProductSearchRequest(Cancel().GetGame(), Cancel().GetUser(), Cancel().GetDevice(), source, itemLocale, ScopedItemBase.ToArrayFromEnumerable<string>(itemTags), mode, Cancel().GetConnection());
		CancelOperation(search);
	}
}
