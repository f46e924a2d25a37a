/*
 * Paged list request for one resource entry, whose owner package must exist and carry a name; that
 * package becomes the request's owner. PrepareRequest names the request from the session and
 * source names, and WriteCustomData binds the endpoint and an optional key. LoadItems maps each
 * response child that carries a reference key to a cached EntityCollection, dropping those not
 * found or empty. The cursor starts at LongRange.Empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class DocumentTask : PagedListRequest
{
    private ResourceEntry source;
    private string key;

    /// <summary>
    /// The base gets a null owner when source is null, and the checks below then throw. A null or
    /// unnamed owner raises ArgumentOutOfRangeException rather than ArgumentNullException.
    /// </summary>
    internal DocumentTask(ResourceEntry source, UserModel user, DeviceInfo device, string key, IConnectionChannel channel) : base((source != null) ? source.Owner() : null, user, device, channel)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582808060));
        }
        if (source.Owner() == null)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582808060), StringTable2.Get(-582786976));
        }
        if (!source.Owner().HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582808060), StringTable2.Get(-582779726));
        }
        this.SetSource(source);
        this.SetKey(key);
        this.SetCursor(LongRange.Empty);
        this.SetIdentifier(StringTable2.Get(-582786823));
    }

    public ResourceEntry Source()
    {
        return this.source;
    }

    private void SetSource(ResourceEntry value)
    {
        this.source = value;
    }

    public string Key()
    {
        return this.key;
    }

    private void SetKey(string value)
    {
        this.key = value;
    }

    protected override void PrepareRequest()
    {
        string[] parts = new string[] { StringTable2.Get(-582783845), this.Session().GetName(), StringTable2.Get(-582786789), this.Source().GetName(), StringTable2.Get(-582785697) };
        this.SetName(string.Concat(parts));
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder) session).Bind())
        {
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582810358), this.GetEndpoint().GetName());
            // The key is sent only when non-empty, so null and an empty string are treated alike.
            if (!string.IsNullOrEmpty(this.Key()))
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582801602), this.Key());
            }
        }
    }

    /// <summary>
    /// Never returns null: a missing response or body yields an empty list. Children without the
    /// reference key are left out, as are cache lookups that find nothing or find a collection with
    /// no entries.
    /// </summary>
    protected override IList LoadItems(ResponseMessage response)
    {
        List<EntityCollection> items = new List<EntityCollection>();
        if ((response != null) && (response.GetBody() != null))
        {
            foreach (IValueBag entry in response.GetBody().Children())
            {
                if (entry.Contains(StringTable2.Get(-582785731)))
                {
                    EntityCollection collection = this.GetExecutor().GetClient().GetEntityCache().Find(this.Source(), entry.Get(StringTable2.Get(-582785731)));
                    if ((collection != null) && (collection.Entries().Length > 0))
                    {
                        items.Add(collection);
                    }
                }
            }
        }
        return items;
    }
}
