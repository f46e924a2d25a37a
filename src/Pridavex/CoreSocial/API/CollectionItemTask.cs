/*
 * Updates a linked-user array by inserting or removing one user, based on the server response.
 * Configure sets the identifier, source package, target user and starting array, and sets the
 * inverted flag to the opposite of newUser. PrepareRequest names the request from the session key,
 * and adds the target key only when the flag is off. WriteCustomData sends the target key only
 * when the flag is on. HandleCustomResponse takes the user from the body, or falls back to the
 * target, then inserts it when inverted or removes it otherwise. The protected constructor lets
 * subclasses skip the target checks and call Configure themselves.
 */
using System;

internal class CollectionItemTask : RequestBase
{

    private PackageInfo source;
    private bool inverted;
    private UserModel target;
    /// <summary>
    /// Set only by HandleCustomResponse, so it is null until a response has been handled.
    /// </summary>
    private UserModel defaultItem;
    /// <summary>
    /// Starting linked-user array, which may be null. It is replaced by the updated array once a
    /// response is handled.
    /// </summary>
    private UserModel[] items;

    public CollectionItemTask(PackageInfo requestController,
              UserModel application,
              UserModel device,
              bool newUser,
              UserModel[] linkedUsers,
              IConnectionChannel delegate_)
        : base(application, delegate_)
    {
        if (device == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582786563));
        }

        if (!device.HasName())
        {
            throw new ArgumentException(StringTable2.art(-582786610));
        }

        this.Configure(requestController, device, newUser, linkedUsers);
    }

    protected CollectionItemTask(UserModel application, IConnectionChannel delegate_)
        : base(application, delegate_)
    {

    }

    /// <summary>
    /// Must run before PrepareRequest, which reads the inverted flag and, when the flag is off, the
    /// target.
    /// </summary>
    protected void Configure(PackageInfo requestController,
                     UserModel device,
                     bool newUser,
                     UserModel[] linkedUsers)
    {
        this.SetIdentifier((newUser ? StringTable2.art(-582786633) : StringTable2.art(-582783974)));

        this.SetSource(requestController);
        // newUser true gives the removal path; newUser false gives the insertion path.
        this.SetInverted(!newUser);
        this.SetTarget(device);
        this.SetItems(linkedUsers);
    }

    public PackageInfo GetSource()
    {
        return this.source;
    }

    private void SetSource(PackageInfo value)
    {
        this.source = value;
    }

    public bool IsInverted()
    {
        return this.inverted;
    }

    private void SetInverted(bool value)
    {
        this.inverted = value;
    }

    public UserModel GetTarget()
    {
        return this.target;
    }

    private void SetTarget(UserModel value)
    {
        this.target = value;
    }

    public UserModel GetDefault()
    {
        return this.defaultItem;
    }

    private void SetDefault(UserModel value)
    {
        this.defaultItem = value;
    }

    public UserModel[] GetItems()
    {
        return this.items;
    }

    private void SetItems(UserModel[] value)
    {
        this.items = value;
    }

    protected override void PrepareRequest()
    {
        // Only the non-inverted name reads the target, so a task configured with a null target
        // must be inverted.
        this.SetName((this.IsInverted()) ? StringTable2.art(-582786049) + this.GetSession().GetKey() + StringTable2.art(-582786672) :
                             StringTable2.art(-582786049) + this.GetSession().GetKey() + StringTable2.art(-582786688) + this.GetTarget().GetKey());
    }

    protected override void WriteCustomData(ICommandSession writer)
    {
        using (((IParameterBinder)writer).Bind())
        {
            // Only the inverted path writes the target key, in a named scope nested inside the
            // outer bound scope.
            if (this.IsInverted())
            {
                using (((IParameterBinder)writer).Bind(StringTable2.art(-582805718)))
                {
                    ((IKeyedBinder)writer).BindNamed(StringTable2.art(-582786717), this.GetTarget().GetKey());
                }
            }
        }
    }

    protected override void HandleCustomResponse(ResponseMessage result)
    {
        // Prefers the user parsed from the response body; without that key, the configured target
        // is used.
        if (result.GetBody() != null && result.GetBody().ContainsKey(StringTable2.art(-582795436)))
        {
            this.SetDefault(new UserModel(result.GetBody().GetValue(StringTable2.art(-582795436)), false));
        }
        else
        {
            this.SetDefault(this.GetTarget());
        }

        // InsertSorted returns the array unchanged when the user is already present, and
        // RemoveItem returns it unchanged when the user is absent. Repeated responses therefore
        // neither duplicate nor fail.
        if (this.GetItems() != null)
        {
            this.SetItems(this.IsInverted() ? InsertSorted<UserModel>(this.GetItems(), this.GetDefault()) : RemoveItem<UserModel>(this.GetItems(), this.GetDefault()));
        }
        else
        {
            // With no starting array, inverted yields a one-element array and non-inverted an
            // empty one.
            this.SetItems(!this.IsInverted() ? new UserModel[0] : new UserModel[] { this.GetDefault() });
        }

        this.SetState(JobState.FinishedWithSuccess);
    }

    /// <summary>
    /// Linear search using Equals; returns -1 for a null array or when nothing matches.
    /// </summary>
    private static int IndexOf<TItem>(TItem[] collection, TItem item) where TItem : NamedObject
    {
        if (collection != null)
        {
            for (int i = 0; i < collection.Length; ++i)
            {
                if (collection[i].Equals(item))
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Keeps descending CompareTo order: the item goes before the first element that compares less
    /// than or equal to it. Example: [5,3,1] with 4 copies 5, writes 4, then copies 3 and 1, giving
    /// [5,4,3,1].
    /// </summary>
    private static TItem[] InsertSorted<TItem>(TItem[] collection, TItem item) where TItem : NamedObject
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582786702));
        }

        // The array must be non-null here; HandleCustomResponse only calls this when items exist.
        if (IndexOf<TItem>(collection, item) < 0)
        {
            TItem[] results = new TItem[collection.Length + 1];
            int index = 0;

            for (int i = 0; i < collection.Length; ++i)
            {
                if (collection[i].CompareTo(item) <= 0)
                {
                    results[index++] = item;

                    while (i < collection.Length)
                    {
                        results[index++] = collection[i++];
                    }

                    break;
                }
                else
                {
                    results[index++] = collection[i];
                }
            }

            // Reached only when no element compared less than or equal, so the item goes last:
            // [5,3] with 1 gives [5,3,1], and an empty array gives [item].
            if (index < results.Length)
            {
                results[index] = item;
            }

            return results;
        }

        return collection;
    }

    /// <summary>
    /// Returns a new array one element shorter, or the same array when the item is absent.
    /// </summary>
    private static TItem[] RemoveItem<TItem>(TItem[] collection, TItem item) where TItem : NamedObject
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582786702));
        }

        int index = IndexOf<TItem>(collection, item);

        if (index >= 0)
        {
            TItem[] results = new TItem[collection.Length - 1];

            if (index == 0)
            {
                Array.Copy(collection, 1, results, 0, results.Length);

                return results;
            }
            else if (index == collection.Length - 1)
            {
                Array.Copy(collection, 0, results, 0, results.Length);

                return results;
            }

            // Middle case: removing c from [a,b,c,d] (index 2) copies a and b, then copies d from
            // index 3 with length 4-1-2 = 1.
            Array.Copy(collection, 0, results, 0, index);
            Array.Copy(collection, index + 1, results, index, results.Length - index);

            return results;
        }

        return collection;
    }
}
