/*
 * Requests a paged list of users and turns the response into UserModel entries. PrepareRequest
 * builds the request name from GetSession()'s key, and adds Session()'s key when Session() is
 * present and named. WriteCustomData writes the cursor header only when Session() is set.
 * LoadItems parses the response body, and any entry whose key matches GetSession() is replaced by
 * that same session object, so callers share one instance for that user. The first constructor
 * starts the cursor at LongRange.Empty; the second requires a named package, a device and a range,
 * and uses the range as the starting cursor.
 */
using System;

internal sealed class AssignmentTask : PagedListRequest
{
    public AssignmentTask(UserModel device,
              IConnectionChannel delegate_)
        : base(null, device, delegate_)
    {
        this.SetCursor(LongRange.Empty);
    }

    /// <summary>
    /// Checks run in this order: package non-null, package named, device non-null, range non-null.
    /// Each failure throws before the cursor is set.
    /// </summary>
    public AssignmentTask(PackageInfo requestController,
              UserModel device,
              LongRange updatedField,
              IConnectionChannel delegate_)
        : base(requestController, device, delegate_)
    {
        if (requestController == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807146));
        }

        if (!requestController.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582807146));
        }

        if (device == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582795436));
        }

        if (updatedField == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582786694));
        }

        this.SetCursor((updatedField != null) ? updatedField : LongRange.Empty);
    }

    protected override void PrepareRequest()
    {
        string message;

        // A null or unnamed Session() falls back to the shorter name, built only from
        // GetSession()'s key.
        if (this.Session() == null || !this.Session().HasName())
        {
            message = StringTable2.art(-582786049) + this.GetSession().GetKey() + StringTable2.art(-582786672);
        }
        else
        {
            message = StringTable2.art(-582783845) + this.Session().GetKey() + StringTable2.art(-582783891) + this.GetSession().GetKey() + StringTable2.art(-582786746);
        }

        this.SetName(message);
    }

    protected override void WriteCustomData(ICommandSession writer)
    {
        if (this.Session() != null)
        {
            // The header is written inside a bound scope, which the using block closes even if
            // writing throws.
            using (((IParameterBinder)writer).Bind())
            {
                this.WriteHeader(writer, this.Cursor());
            }
        }
        else
        {
            // Without Session() no cursor header is written; a null is written and a transaction
            // is begun instead.
            writer.WriteNull();
            writer.BeginTransaction();
        }
    }

    /// <summary>
    /// Accepts two body shapes: a keyed object holding a nested collection, or a top-level
    /// collection whose elements each hold the user under the same key. A null body yields an empty
    /// list.
    /// </summary>
    protected override System.Collections.IList LoadItems(ResponseMessage result)
    {
        System.Collections.Generic.List<UserModel> actionDevices = new System.Collections.Generic.List<UserModel>();

        if (result.GetBody() != null)
        {
            if (result.GetBody().ContainsKey(StringTable2.art(-582795436)))
            {
                // Reads the nested collection under a second key, with null as the fallback when
                // that key is missing.
                IValueBag collection = result.GetBody().GetValue(StringTable2.art(-582795436)).GetValue(StringTable2.art(-582786724), null);

                if (collection != null && collection.IsNull())
                {
                    foreach (IValueBag elem in collection.GetElements())
                    {
                        UserModel area = new UserModel(elem, false);

                        // Reuses the session's own user object instead of the freshly parsed copy
                        // when the keys match.
                        if (this.GetSession().NameEquals(area.GetKey()))
                        {
                            area = this.GetSession();
                        }

                        actionDevices.Add(area);
                    }
                }
            }
            else if (result.GetBody().IsNull())
            {
                foreach (IValueBag item in result.GetBody().GetElements())
                {
                    // Each element wraps its user under the same key that the first body shape is
                    // checked for.
                    UserModel d = new UserModel(item.GetValue(StringTable2.art(-582795436)), false);

                    if (this.GetSession().NameEquals(d.GetKey()))
                    {
                        d = this.GetSession();
                    }

                    actionDevices.Add(d);
                }
            }
        }

        return actionDevices;
    }
}
