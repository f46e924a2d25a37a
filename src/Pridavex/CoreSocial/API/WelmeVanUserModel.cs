/*
 * Models a user record that is read from and written back to a keyed value tree, and supplies the
 * helpers around it: a reflection-based converter, a factory of number-building strategies, paging
 * metadata, a single-string value node and an operation that saves user settings.
 * UserModel.ReadContent pulls fields out of an IValueBag, and PageInfo and ChunkStats read their
 * own keys from the same root. Write emits the fields under the same key names through an
 * ICommandSession, opening each group with a using block around Bind. ValueConverter.ConvertValue
 * dispatches on the requested type, recurses for arrays and falls through to Populate, which fills
 * attributed fields and properties of a new instance. UserSaveOperation sends a revision and
 * settings, then builds a new UserModel from the "revision" and "settings" keys of the reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Holds one user's fields. Every setter except SetIsVerified is private, so values come only from
/// the constructors or from ReadContent.
/// </summary>
internal sealed class UserModel : OptionsNode, IDescribable
{
    private string loginField;
    private string emailField;
    /// <summary>
    /// Sent and read under the "image_large" key, not under a nickname key.
    /// </summary>
    private string nicknameField;
    /// <summary>
    /// Stored under "big" inside the "image" group.
    /// </summary>
    private string imageUrlField;
    /// <summary>
    /// Sent as the "amount" of the "balance" group.
    /// </summary>
    private string locationField;
    /// <summary>
    /// Sent as the balance "currency" through FieldTypeRegistry. HasLocation treats its default
    /// value as meaning no location.
    /// </summary>
    private PrivacyLevel privacyField;
    private bool isVerifiedField;
    private Pridavex.CoreSocial.API.Model.UserState stateField;
    /// <summary>
    /// Starts as the shared PageInfo.Empty, which is never loaded, so Write adds no paging keys
    /// until ReadContent finds one.
    /// </summary>
    private PageInfo pagingField;
    private ChunkStats permissionsField;
    /// <summary>
    /// Sent and read under the "secret" key.
    /// </summary>
    private string externalIdField;
    
    /// <summary>
    /// Sets paging and permissions to their shared defaults so that Write can call WritePaging and
    /// WriteTo on this instance without a null check.
    /// </summary>
    internal UserModel() : base((string) null)
    {
        this.SetPaging(PageInfo.Empty);
        this.SetPermissions(ChunkStats.Default);
    }
    
    internal UserModel(string appIdentifier) : base(appIdentifier)
    {
        this.SetPaging(PageInfo.Empty);
        this.SetPermissions(ChunkStats.Default);
    }
    
    /// <summary>
    /// The flag argument only sets the verified flag, after the named constructor has set the
    /// defaults.
    /// </summary>
    internal UserModel(string appIdentifier, bool ign) : this(appIdentifier)
    {
        this.SetIsVerified(ign);
    }
    
    internal UserModel(IValueBag credentials, bool ign) : this(credentials, (StructuredData) null, ign)
    {
    }
    
    /// <summary>
    /// The email is applied only when it is non-empty, the delegated constructor left no email, and
    /// isGuest is true. In every other case the argument is dropped.
    /// </summary>
    internal UserModel(IValueBag credentials, string email, bool isGuest) : this(credentials, (StructuredData) null, isGuest)
    {
        if ((!string.IsNullOrEmpty(email)) && (!this.HasEmail()))
        {
            if (isGuest)
            {
                this.SetEmail(email);
            }
        }
    }
    
    internal UserModel(IValueBag credentials, StructuredData options, bool isGuest) : base(credentials)
    {
        this.SetIsVerified(isGuest);
        // Options are replaced when the base left none, or when the new ones have at least the
        // current capacity. For example, with a current capacity of 3, new options of capacity 5
        // replace them and new options of capacity 2 are ignored. Null options never replace
        // existing ones.
        if ((this.Options() == null) || ((options != null) && (options.Capacity() >= this.Options().Capacity())))
        {
            this.SetOptions(options);
        }
    }
    
    /// <summary>
    /// Throws only when both values are empty, so either an id or an email on its own is enough.
    /// </summary>
    internal UserModel(string id, string email) : base(id)
    {
        if ((string.IsNullOrEmpty(id)) && (string.IsNullOrEmpty(email)))
        {
            throw new System.ArgumentNullException("id and imageUrl are null");
        }
        
        this.SetEmail(email);
    }
    
    /// <summary>
    /// The null check is repeated inside the base call because the base constructor runs before the
    /// body. Without it, a null user would fail with a NullReferenceException instead of the
    /// ArgumentNullException below.
    /// </summary>
    internal UserModel(UserModel user, StructuredData options) : base((user != null) ? user.GetName() : null)
    {
        if (user == null)
        {
            throw new System.ArgumentNullException("user is null");
        }
        
        this.SetLogin(user.GetLogin());
        this.SetEmail(user.GetEmail());
        this.SetNickname(user.GetNickname());
        this.SetImageUrl(user.GetImageUrl());
        this.SetLocation(user.GetLocation());
        this.SetPrivacy(user.GetPrivacy());
        this.SetIsVerified(user.GetIsVerified());
        this.SetState(user.GetState());
        this.SetPaging(user.GetPaging());
        this.SetPermissions(user.GetPermissions());
        this.SetExternalId(user.GetExternalId());
        // Null options keep the source's options. Otherwise the new options win when the source
        // has none or when their capacity is at least the source's. For example, new capacity 4
        // against source capacity 4 takes the new options, and 3 against 4 keeps the source's.
        this.SetOptions((options == null) ? user.Options() : (((user.Options() == null) || (options.Capacity() >= user.Options().Capacity())) ? options : user.Options()));
    }
    
    public string GetLogin()
    {
        return this.loginField;
    }
    
    private void SetLogin(string value)
    {
        this.loginField = value;
    }
    
    public string GetEmail()
    {
        return this.emailField;
    }
    
    private void SetEmail(string value)
    {
        this.emailField = value;
    }
    
    public string GetNickname()
    {
        return this.nicknameField;
    }
    
    private void SetNickname(string value)
    {
        this.nicknameField = value;
    }
    
    public string GetImageUrl()
    {
        return this.imageUrlField;
    }
    
    private void SetImageUrl(string value)
    {
        this.imageUrlField = value;
    }
    
    public string GetLocation()
    {
        return this.locationField;
    }
    
    private void SetLocation(string value)
    {
        this.locationField = value;
    }
    
    public PrivacyLevel GetPrivacy()
    {
        return this.privacyField;
    }
    
    private void SetPrivacy(PrivacyLevel value)
    {
        this.privacyField = value;
    }
    
    public bool GetIsVerified()
    {
        return this.isVerifiedField;
    }
    
    internal void SetIsVerified(bool value)
    {
        this.isVerifiedField = value;
    }
    
    public Pridavex.CoreSocial.API.Model.UserState GetState()
    {
        return this.stateField;
    }
    
    private void SetState(Pridavex.CoreSocial.API.Model.UserState value)
    {
        this.stateField = value;
    }
    
    public PageInfo GetPaging()
    {
        return this.pagingField;
    }
    
    private void SetPaging(PageInfo value)
    {
        this.pagingField = value;
    }
    
    public ChunkStats GetPermissions()
    {
        return this.permissionsField;
    }
    
    private void SetPermissions(ChunkStats value)
    {
        this.permissionsField = value;
    }
    
    internal string GetExternalId()
    {
        return this.externalIdField;
    }
    
    private void SetExternalId(string value)
    {
        this.externalIdField = value;
    }
    
    private bool HasLogin()
    {
        // Empty and null logins both count as absent. ToString relies on this.
        return (!string.IsNullOrEmpty(this.GetLogin()));
    }
    
    internal bool HasEmail()
    {
        return (!string.IsNullOrEmpty(this.GetEmail()));
    }
    
    internal bool HasNickname()
    {
        return (!string.IsNullOrEmpty(this.GetNickname()));
    }
    
    public bool HasLocation()
    {
        // Both parts are required. A location with the default privacy value reports false, and so
        // does a set privacy with an empty location.
        return (this.GetPrivacy() != default(PrivacyLevel)) && (!string.IsNullOrEmpty(this.GetLocation()));
    }
    
    /// <summary>
    /// Passes no device, so WriteOptions opens and closes a bound group with nothing in it.
    /// </summary>
    internal override void WriteContent(ICommandSession session)
    {
        this.WriteOptions(session, null);
    }
    
    /// <summary>
    /// Writes only the device parts that report themselves present, under "identifier", "protocol"
    /// and "attributes". With a null device the group is empty.
    /// </summary>
    internal void WriteOptions(ICommandSession session, DeviceInfo device)
    {
        using (session.Bind())
        {
            if (device != null)
            {
                if (device.HasName())
                {
                    session.BindNamed("identifier", device.GetName());
                }
                
                if (device.HasModel())
                {
                    session.BindNamed("protocol", device.GetModel());
                }
                
                if (device.HasUserName())
                {
                    session.BindNamed("attributes", device.GetUserName());
                }
            }
        }
    }
    
    internal override void Write(ICommandSession session)
    {
        // All keys go into one bound group. Nested groups such as "image" and "balance" are opened
        // and closed inside it.
        using (session.Bind())
        {
            session.BindNamed("user", this.GetName());
            session.BindNamed("login", this.GetLogin());
            session.BindNamed("email", this.GetEmail());
            // The external id goes out under "secret", matching the key ReadContent reads it from.
            session.BindNamed("secret", this.GetExternalId());
            // Lower-cased enum name, for example Active becomes "active". ParseStateFromString
            // reads this back without regard to case.
            session.BindNamed("state", this.GetState().ToString().ToLowerInvariant());
            
            // The image group is omitted entirely when there is no image URL, so ReadContent
            // leaves ImageUrl untouched on the round trip.
            if (this.GetImageUrl() != null)
            {
                using (session.Bind("image"))
                {
                    session.BindNamed("big", this.GetImageUrl());
                }
            }
            
            // Written even when null, unlike the image and balance groups.
            session.BindNamed("image_large", this.GetNickname());
            
            // The balance group is tied to the location. Privacy is written only as its currency,
            // so a privacy value without a location is not sent.
            if (this.GetLocation() != null)
            {
                using (session.Bind("balance"))
                {
                    session.BindNamed("amount", this.GetLocation());
                    session.BindNamed("currency", FieldTypeRegistry.ToName(this.GetPrivacy()));
                }
            }
            
            session.BindNamed("buddy", this.GetIsVerified());
            // PageInfo writes its three keys only when it was loaded, and the shared Empty
            // instance writes nothing.
            this.GetPaging().WritePaging(session);
            this.GetPermissions().WriteTo(session);
        }
    }
    
    /// <summary>
    /// Writes a single identity value: the name when there is one, otherwise the email. If both are
    /// missing, nothing is written.
    /// </summary>
    internal void WriteIdentity(ICommandSession session)
    {
        if (this.HasName())
        {
            session.WriteValue(this.GetName());
            return;
        }
        
        if (this.HasEmail())
        {
            session.WriteValue(this.GetEmail());
        }
    }
    
    internal override void ReadContent(IValueBag root)
    {
        // The verified flag is reset on every read, because no key in the input carries it.
        this.SetIsVerified(false);
        // Each string read uses a null default, so a missing key sets the field to null rather
        // than keeping its previous value.
        this.SetLogin(root.Get("login", (string) null).GetString());
        this.SetEmail(root.Get("email", (string) null).GetString());
        this.SetExternalId(root.Get("secret", (string) null).GetString());
        this.SetState(ParseStateFromString(root.Get("state", (string) null).GetString()));
        // The image group is optional. When it is absent, ImageUrl keeps whatever value it already
        // had.
        IValueBag image = root.Get("image", (IValueBag) null);
        
        if (image != null)
        {
            this.SetImageUrl(image.Get("big", (string) null).GetString());
        }
        
        // Unlike the other strings, the nickname is set only when its key exists, so a missing key
        // keeps the previous nickname.
        if (root.HasKey("image_large"))
        {
            this.SetNickname(root.GetItem("image_large").GetString());
        }
        
        IValueBag balance = root.Get("balance", (IValueBag) null);
        
        // Amount and currency are set together, and only when a "balance" group is present.
        if (balance != null)
        {
            this.SetLocation(balance.Get("amount", (string) null).GetString());
            this.SetPrivacy(FieldTypeRegistry.ToKind(balance.Get("currency", (string) null).GetString()));
        }
        
        // A new PageInfo is built only when at least one paging key exists. Otherwise the shared
        // unloaded Empty is used, so Write will not emit zeros.
        this.SetPaging(PageInfo.HasPaging(root) ? new PageInfo(root) : PageInfo.Empty);
        // Permissions follow the same rule: they are parsed only when ChunkStats recognises a
        // field in the root.
        this.SetPermissions(ChunkStats.HasKnownFields(root) ? new ChunkStats(root) : ChunkStats.Default);
    }
    
    /// <summary>
    /// Maps state text to the enum without regard to case. Null or empty text gives Unknown, and
    /// "ACTIVE" gives Active.
    /// </summary>
    private static Pridavex.CoreSocial.API.Model.UserState ParseStateFromString(string stateValue)
    {
        if (string.IsNullOrEmpty(stateValue))
        {
            return Pridavex.CoreSocial.API.Model.UserState.Unknown;
        }
        
        if (string.Compare("active", stateValue, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
            return Pridavex.CoreSocial.API.Model.UserState.Active;
        }
        
        if (string.Compare("anonymous", stateValue, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
            return Pridavex.CoreSocial.API.Model.UserState.Anonymous;
        }
        
        // "email" maps to Anonymous, the same result as "anonymous".
        if (string.Compare("email", stateValue, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
            return Pridavex.CoreSocial.API.Model.UserState.Anonymous;
        }
        
        // Any other text goes through Enum.Parse ignoring case. That also accepts numeric text,
        // even for values no member defines. Every parse failure ends in Unknown, not an
        // exception.
        try
        {
            return (Pridavex.CoreSocial.API.Model.UserState) Enum.Parse(typeof(Pridavex.CoreSocial.API.Model.UserState), stateValue, true);
        }
        catch (Exception)
        {
            return Pridavex.CoreSocial.API.Model.UserState.Unknown;
        }
    }
    
    /// <summary>
    /// Gives the login with the name in brackets when a login exists. Without one it gives a user
    /// tag holding the id, or the anonymous tag when there is no name either.
    /// </summary>
    public override string ToString()
    {
        if (!HasLogin())
        {
            if (this.HasName())
            {
                return "<user id=\"" + GetName() + "\" />";
            }
            
            return "<user is anonymous />";
        }
        
        return GetLogin() + " (" + GetName() + ")";
    }
    
    string IDescribable.GetName()
    {
        return this.GetName();
    }
    
    /// <summary>
    /// The fixed kind name "user" is what IDescribable callers see for every instance.
    /// </summary>
    string IDescribable.GetTypeName()
    {
        return "user";
    }
    
    bool IDescribable.HasDescription()
    {
        return true;
    }
}

/// <summary>
/// Converts value trees and flag strings into .NET values. ConvertValue and Populate call each
/// other for nested objects and arrays.
/// </summary>
internal static class ValueConverter
{
    public static bool ParseBool(string value)
    {
        // Matching is exact and case-sensitive. Null, "not set" and "false" give false, "true" and
        // "on" give true, and anything else, for example "True", throws FormatException.
        if ((value == null) || (value == "not set") || (value == "false"))
        {
            return false;
        }
        
        if ((value == "true") || (value == "on"))
        {
            return true;
        }
        
        throw new System.FormatException("Expected 'true', 'on', 'false' or 'not set', got " + value + ".");
    }
    
    public static object ConvertValue(IValueBag json, System.Type returnType)
    {
        // Floating-point, decimal, date, time span and boolean targets are handled before the null
        // check. A null value asked for as one of these reaches its getter and does not become
        // null.
        if (returnType == typeof(float))
        {
            return json.GetSingle();
        }
        
        if (returnType == typeof(double))
        {
            return json.GetDouble();
        }
        
        if (returnType == typeof(decimal))
        {
            return json.GetDecimal();
        }
        
        if (returnType == typeof(DateTime))
        {
            return json.GetDateTime();
        }
        
        if (returnType == typeof(TimeSpan))
        {
            return json.GetTimeSpan();
        }
        
        if (returnType == typeof(bool))
        {
            return json.GetBoolean();
        }
        
        // From here on, a null value, or a request for DBNull, yields null.
        if ((json.IsNullValue()) || (returnType == typeof(DBNull)))
        {
            return null;
        }
        
        if (returnType == typeof(string))
        {
            return json.GetString();
        }
        
        if (returnType == typeof(char))
        {
            // A char is the first character of the string, or '\0' when the string is null or
            // empty.
            return string.IsNullOrEmpty(json.GetString()) ? '\0' : json.GetString()[0];
        }
        
        if (returnType == typeof(Guid))
        {
            return json.GetGuid();
        }
        
        if (returnType == typeof(byte))
        {
            // The small integer types are read as Int32 and then cast down. In an unchecked
            // context the cast keeps the low bits, so 300 read as a byte becomes 44.
            return (byte) json.GetInt32();
        }
        
        if (returnType == typeof(sbyte))
        {
            return (sbyte) json.GetInt32();
        }
        
        if (returnType == typeof(ushort))
        {
            return (ushort) json.GetInt32();
        }
        
        if (returnType == typeof(short))
        {
            return (short) json.GetInt32();
        }
        
        if (returnType == typeof(int))
        {
            return json.GetInt32();
        }
        
        if (returnType == typeof(uint))
        {
            return json.GetUInt32();
        }
        
        if (returnType == typeof(long))
        {
            return json.GetInt64();
        }
        
        if (returnType == typeof(object))
        {
            return json.GetObject();
        }
        
        // Asking for IValueBag returns the node itself without copying.
        if (returnType == typeof(IValueBag))
        {
            return json;
        }
        
        // Generic types from System namespaces, arrays and Array itself are all built as arrays
        // from the node's items.
        if ((ReflectionHelper.HasGenericType(returnType) && returnType.Namespace.StartsWith("System.", StringComparison.OrdinalIgnoreCase)) || (returnType.IsArray) || (returnType == typeof(Array)))
        {
            // IsReadOnly is the test for an array-like node here. A TextValue always answers
            // false, so a string node sent to this branch throws.
            if (!json.IsReadOnly())
            {
                throw new ServiceException("Unable to decode a value as Enum, Framework object, Array which do not look like JSONArray");
            }
            
            // The element type is the generic argument, object for a plain Array, or the array's
            // element type. Each item is converted to that type recursively.
            Type returnComponentType = ReflectionHelper.HasGenericType(returnType) ? ReflectionHelper.GetGenericArgument(returnType) : ((returnType == typeof(Array)) ? typeof(object) : returnType.GetElementType());
            
            // The array is sized from GetCount and filled in the order GetItems yields the items.
            Array array = Array.CreateInstance(returnComponentType, json.GetCount());
            
            int ix = 0;
            
            foreach (IValueBag iter in json.GetItems())
            {
                array.SetValue(ConvertValue(iter, returnComponentType), ix++);
            }
            
            return array;
        }
        
        // Every other type is created through its parameterless constructor and filled from the
        // node's keys. A type without such a constructor makes Activator throw.
        return Populate(json, System.Activator.CreateInstance(returnType), returnType);
    }
    
    /// <summary>
    /// Fills an already created object. Its type must carry BindingOptions, whose binding flags
    /// choose which fields and properties are considered.
    /// </summary>
    private static object Populate(IValueBag json, object obj, System.Type objType)
    {
        if (json == null)
        {
            throw new System.ArgumentNullException("json is null");
        }
        
        if (obj == null)
        {
            throw new System.ArgumentNullException("obj is null");
        }
        
        if ((!json.IsNull()) || (json.GetKeys() == null))
        {
            throw new System.ArgumentException("Not a JSON Object");
        }
        
        BindingOptions transformable = ReflectionHelper.GetTypeAttribute<BindingOptions>(objType);
        
        if (transformable == null)
        {
            // Types without BindingOptions cannot be filled, so the error is raised before any
            // member is touched.
            throw new ServiceException("Cannot deserialize: missing attribute");
        }
        
        IEnumerable<System.Reflection.FieldInfo> fields = ReflectionHelper.GetFieldsWithFlags(objType, transformable.GetBindingFlags());
        
        IEnumerable<System.Reflection.PropertyInfo> properties = ReflectionHelper.GetPropertiesWithFlags(objType, transformable.GetBindingFlags());
        
        // fields
        
        foreach (System.Reflection.FieldInfo fieldInfo in fields)
        {
            // Fields are set before properties, so property setters run after every field has been
            // filled.
            PopulateField(json, obj, objType, transformable, fieldInfo);
        }
        
        // properties
        
        foreach (System.Reflection.PropertyInfo propertyInfo in properties)
        {
            PopulateProperty(json, obj, objType, transformable, propertyInfo);
        }
        
        return obj;
    }
    
    /// <summary>
    /// Sets one field from the node. Constants and fields marked SkipRender are skipped, and so are
    /// unattributed fields unless the options enable BindFields.
    /// </summary>
    private static void PopulateField(IValueBag json, object obj, System.Type objType, BindingOptions transformable, System.Reflection.FieldInfo fieldInfo)
    {
        if (fieldInfo.IsLiteral)
        {
            return;
        }
        
        SkipRenderAttribute decoder = ReflectionHelper.GetFieldAttribute<SkipRenderAttribute>(fieldInfo);
        
        if (decoder != null)
        {
            return;
        }
        
        BindingAttribute serializable = ReflectionHelper.GetFieldAttribute<BindingAttribute>(fieldInfo);
        
        if ((serializable == null) && (!transformable.BindFields))
        {
            return;
        }
        
        // The key is the attribute's name when one is given, otherwise the field name. The target
        // type is the attribute's TargetType when set, otherwise the field's own type.
        string name = ((serializable != null) && (!string.IsNullOrEmpty(serializable.GetName()))) ? serializable.GetName() : fieldInfo.Name;
        
        System.Type valueType = ((serializable != null) && (serializable.TargetType != null)) ? serializable.TargetType : fieldInfo.FieldType;
        
        // A key present in the node wins. Otherwise the attribute's default value is converted and
        // used. With no attribute, a missing key throws unless the options set IgnoreMissing.
        if (json.HasKey(name))
        {
            fieldInfo.SetValue(obj, ConvertValue(json.GetItem(name), valueType));
        }
        else if (serializable != null)
        {
            if (serializable.GetValue() != null)
            {
                fieldInfo.SetValue(obj, ConvertValue(serializable.GetValue(), valueType));
            }
            else if ((!serializable.IsHidden) && (!serializable.IsRequired))
            {
                throw new TypedException("Unable to decode, missing key", objType, name);
            }
        }
        else if (!transformable.IgnoreMissing)
        {
            throw new TypedException("Unable to decode, missing key", objType, name);
        }
    }
    
    /// <summary>
    /// Sets one property by the same rules as PopulateField. Properties without a setter are
    /// skipped, and BindProperties plays the role of BindFields.
    /// </summary>
    private static void PopulateProperty(IValueBag json, object obj, System.Type objType, BindingOptions transformable, System.Reflection.PropertyInfo propertyInfo)
    {
        if (!propertyInfo.CanWrite)
        {
            return;
        }
        
        SkipRenderAttribute decoder = ReflectionHelper.GetPropertyAttribute<SkipRenderAttribute>(propertyInfo);
        
        if (decoder != null)
        {
            return;
        }
        
        BindingAttribute serializable = ReflectionHelper.GetPropertyAttribute<BindingAttribute>(propertyInfo);
        
        if ((serializable == null) && (!transformable.BindProperties))
        {
            return;
        }
        
        string name = ((serializable != null) && (!string.IsNullOrEmpty(serializable.GetName()))) ? serializable.GetName() : propertyInfo.Name;
        
        System.Type valueType = ((serializable != null) && (serializable.TargetType != null)) ? serializable.TargetType : propertyInfo.PropertyType;
        
        if (json.HasKey(name))
        {
            propertyInfo.SetValue(obj, ConvertValue(json.GetItem(name), valueType), null);
        }
        else if (serializable != null)
        {
            if (serializable.GetValue() != null)
            {
                propertyInfo.SetValue(obj, ConvertValue(serializable.GetValue(), valueType), null);
            }
            else if ((!serializable.IsHidden) && (!serializable.IsRequired))
            {
                throw new TypedException("Unable to decode, missing property", objType, name);
            }
        }
        else if (!transformable.IgnoreMissing)
        {
            throw new TypedException("Unable to decode, missing property", objType, name);
        }
    }
}

/// <summary>
/// Builds plain .NET values while a JSON document is parsed: arrays become object arrays, objects
/// stay dictionaries and strings pass through. Number text is handed to NumberReader, with this
/// instance as the strategy.
/// </summary>
internal class NumericValue : IJsonWriter
{
    private NumericMode decodeStrategyField;
    
    private NumericValue()
    {
        this.SetDecodeStrategy(NumericMode.Default);
    }
    
    protected NumericValue(NumericMode decodeStrategy)
    {
        this.SetDecodeStrategy(decodeStrategy);
    }
    
    /// <summary>
    /// Maps each mode to a writer. Default gives a base NumericValue and AsDecimal gives
    /// DecimalValue. An unknown mode throws ArgumentOutOfRangeException naming the mode.
    /// </summary>
    internal static IJsonWriter Create(NumericMode decodeStrategy)
    {
        NumericMode strategy = decodeStrategy;
        
        switch (strategy)
        {
            case NumericMode.Default:
                return new NumericValue();
            
            case NumericMode.AsInt32:
                return new Int32Type();
            
            case NumericMode.AsInt64:
                return new Int64Type();
            
            case NumericMode.AsDouble:
                return new DoubleType();
            
            case NumericMode.AsDecimal:
                return new DecimalValue();
            
            default:
                throw new System.ArgumentOutOfRangeException("decodeStrategy", "Unsupported decoding strategy " + decodeStrategy + ".");
        }
    }
    
    public NumericMode DecodeStrategy
    {
        get
        {
            return decodeStrategyField;
        }
    }
    
    private void SetDecodeStrategy(NumericMode decodeStrategy)
    {
        decodeStrategyField = decodeStrategy;
    }
    
    public object CreateArray(System.Collections.Generic.List<object> arrayList)
    {
        // Copies the list into a new object array, so later changes to the list do not reach the
        // result.
        return arrayList.ToArray();
    }
    
    public object CreateDictionary(System.Collections.Generic.Dictionary<string, object> dictMap)
    {
        return dictMap;
    }
    
    public object CreateObject(LabeledValue val)
    {
        return val.Value();
    }
    
    public object CreateString(string s)
    {
        return s;
    }
    
    /// <summary>
    /// Virtual, so subclasses can choose how raw number text is parsed. DecimalValue overrides it
    /// to read decimals.
    /// </summary>
    public virtual object WriteRaw(string s)
    {
        return NumberReader.ReadNumber(this, s);
    }
    
    public object CreateNumber(int i)
    {
        return i;
    }
    
    public object CreateNumber(long l)
    {
        return l;
    }
    
    public object CreateNumber(ulong l)
    {
        return l;
    }
    
    public object CreateNumber(double d)
    {
        return d;
    }
    
    public object CreateNumber(decimal d)
    {
        return d;
    }
}

/// <summary>
/// Paging metadata read from "page", "per_page" and "total_items". Only instances built from a
/// value tree are loaded and written back.
/// </summary>
internal sealed class PageInfo
{
    private bool isLoadedField;
    private uint pageNumberField;
    private uint pageSizeField;
    private uint totalCountField;
    
    internal PageInfo(IValueBag json)
    {
        this.ReadPaging(json);
    }
    
    private PageInfo()
    {
    }
    
    /// <summary>
    /// Shared by every model that has no paging. It is never loaded and nothing outside this class
    /// can change it, so sharing it is harmless.
    /// </summary>
    internal static readonly PageInfo Empty = new PageInfo();
    
    public bool IsLoaded()
    {
        return this.isLoadedField;
    }
    
    private void SetIsLoaded(bool isLoaded)
    {
        this.isLoadedField = isLoaded;
    }
    
    public uint GetPageNumber()
    {
        return this.pageNumberField;
    }
    
    private void SetPageNumber(uint page)
    {
        this.pageNumberField = page;
    }
    
    public uint GetPageSize()
    {
        return this.pageSizeField;
    }
    
    private void SetPageSize(uint pageSize)
    {
        this.pageSizeField = pageSize;
    }
    
    public uint GetTotalCount()
    {
        return this.totalCountField;
    }
    
    private void SetTotalCount(uint totalCount)
    {
        this.totalCountField = totalCount;
    }
    
    /// <summary>
    /// Each missing key reads as 0, yet the instance is still marked loaded. For example,
    /// {"page":2} gives page 2, page size 0 and total 0, and all three keys are written back.
    /// </summary>
    private void ReadPaging(IValueBag json)
    {
        if (json == null)
        {
            throw new System.ArgumentNullException("json is null");
        }
        
        this.SetPageNumber(json.Get("page", 0u).GetUInt32());
        this.SetPageSize(json.Get("per_page", 0u).GetUInt32());
        this.SetTotalCount(json.Get("total_items", 0u).GetUInt32());
        this.SetIsLoaded(true);
    }
    
    /// <summary>
    /// An unloaded instance writes nothing. A loaded one always writes all three keys, including
    /// zeros.
    /// </summary>
    internal void WritePaging(ICommandSession representation)
    {
        if (representation == null)
        {
            throw new System.ArgumentNullException("representation is null");
        }
        
        if (this.IsLoaded())
        {
            representation.BindNamed("page", this.GetPageNumber());
            representation.BindNamed("per_page", this.GetPageSize());
            representation.BindNamed("total_items", this.GetTotalCount());
        }
    }
    
    /// <summary>
    /// True when any one of the three paging keys is present. A null root gives false.
    /// </summary>
    internal static bool HasPaging(IValueBag json)
    {
        return (json != null) && ((json.HasKey("page")) || (json.HasKey("per_page")) || (json.HasKey("total_items")));
    }
}

/// <summary>
/// A value node backed by one string. Scalar getters parse the string on every call, and keyed or
/// indexed access throws InvalidOperationException.
/// </summary>
[System.Reflection.DefaultMemberAttribute("Item")]
internal class TextValue : IMessageHandler, IValueBag
{
    private string valueField;
    
    public TextValue(string value)
    {
        this.valueField = value;
    }
    
    public TextValue(System.Guid value)
    {
        // The Guid is stored in the text form produced by DateTimeTicks.GuidToString.
        this.valueField = DateTimeTicks.GuidToString(value);
    }
    
    protected string GetValue()
    {
        return this.valueField;
    }
    
    protected void SetValue(string value)
    {
        this.valueField = value;
    }
    
    string IValueBag.GetString()
    {
        return this.valueField;
    }
    
    int IValueBag.GetInt32()
    {
        // Integer and floating-point getters parse with the invariant culture, so "1.5" reads the
        // same on every machine. A null or malformed string throws from the Parse call.
        return int.Parse(this.valueField, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    
    uint IValueBag.GetUInt32()
    {
        return uint.Parse(this.valueField, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    
    long IValueBag.GetInt64()
    {
        return long.Parse(this.valueField, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    
    ulong IValueBag.GetUInt64()
    {
        return ulong.Parse(this.valueField, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    
    float IValueBag.GetSingle()
    {
        return float.Parse(this.valueField, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
    
    double IValueBag.GetDouble()
    {
        return double.Parse(this.valueField, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
    
    public decimal GetDecimal()
    {
        return decimal.Parse(this.valueField, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
    
    System.DateTime IValueBag.GetDateTime()
    {
        // Dates go through UnixTime with the default timestamp format. The overload below lets the
        // caller choose another format.
        return UnixTime.ParseTime(this.valueField, TimestampFormat.Default);
    }
    
    System.TimeSpan IValueBag.GetTimeSpan()
    {
        return System.TimeSpan.Parse(this.valueField);
    }
    
    bool IValueBag.GetBoolean()
    {
        return bool.Parse(this.valueField);
    }
    
    System.Guid IValueBag.GetGuid()
    {
        return new System.Guid(this.valueField);
    }
    
    bool IValueBag.IsNullValue()
    {
        return this.valueField == null;
    }
    
    /// <summary>
    /// IsTrue and IsEmpty both parse the string as a boolean, so any text other than true or false
    /// in any case throws.
    /// </summary>
    bool IValueBag.IsTrue()
    {
        return bool.Parse(this.valueField);
    }
    
    bool IValueBag.IsEmpty()
    {
        return !bool.Parse(this.valueField);
    }
    
    bool IValueBag.IsNull()
    {
        // A string node is never treated as an object node, and HasKey and GetKeys below agree
        // with this.
        return false;
    }
    
    public bool IsReadOnly()
    {
        return false;
    }
    
    object IValueBag.GetObject()
    {
        return this.valueField;
    }
    
    public System.DateTime GetDateTime(TimestampFormat dateTimeStyle)
    {
        return UnixTime.ParseTime(this.valueField, dateTimeStyle);
    }
    
    object IValueBag.GetObject(System.Type targetType)
    {
        // Typed conversion reuses ValueConverter with this node as the source, so only scalar
        // target types can succeed.
        return ValueConverter.ConvertValue(this, targetType);
    }
    
    int IValueBag.GetLength()
    {
        return this.valueField.Length;
    }
    
    IValueBag IValueBag.GetItem(int idx)
    {
        throw new System.InvalidOperationException();
    }
    
    int IValueBag.GetCount()
    {
        // The count is the string's length, the same value GetLength returns.
        return this.valueField.Length;
    }
    
    IValueBag IValueBag.GetItem(string keyName)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, IValueBag defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, string defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, string defaultValue, bool flag)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, int defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, uint defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, long defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, ulong defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, float defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, double defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    public IValueBag Get(string keyName, decimal defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, System.DateTime defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, System.DateTime defaultValue, TimestampFormat dateTimeStyle)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, System.TimeSpan defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, System.Guid defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    IValueBag IValueBag.Get(string keyName, bool defaultValue)
    {
        throw new System.InvalidOperationException();
    }
    
    bool IValueBag.HasKey(string keyName)
    {
        return false;
    }
    
    System.Collections.Generic.ICollection<string> IValueBag.GetKeys()
    {
        return null;
    }
    
    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IValueBag>> IValueBag.GetEntries()
    {
        throw new System.InvalidOperationException();
    }
    
    bool IValueBag.Contains()
    {
        return false;
    }
    
    IRecordBuilder IValueBag.GetBuilder()
    {
        return (IRecordBuilder) (object) this;
    }
    
    IRecordBuilder IValueBag.Duplicate()
    {
        // Duplicate returns a new ValueWriter holding the same string.
        return new ValueWriter(this.valueField);
    }
    
    IValueBag IValueBag.Clone()
    {
        // Clone returns a new TextValue holding the same string.
        return new TextValue(this.valueField);
    }
    
    public string GetRawValue(string defaultValue)
    {
        return this.valueField;
    }
    
    System.Collections.Generic.IEnumerable<IValueBag> IValueBag.GetItems()
    {
        throw new System.InvalidOperationException();
    }
    
    void IMessageHandler.Emit(ICommandSession representation)
    {
        // Emitting writes the raw string as one value, with no key.
        representation.WriteValue(this.valueField);
    }
    
    public override string ToString()
    {
        return this.valueField;
    }
}

/// <summary>
/// Number strategy for AsDecimal: raw number text is read as decimal through
/// NumberReader.ReadDecimal, which avoids binary floating-point rounding.
/// </summary>
internal sealed class DecimalValue : NumericValue
{
    internal DecimalValue() : base(NumericMode.AsDecimal)
    {
    }
    
    public override object WriteRaw(string s)
    {
        return NumberReader.ReadDecimal(this, s);
    }
}

/// <summary>
/// Sends a user's settings together with a revision number, and builds a UserModel from the
/// settings and revision that come back.
/// </summary>
internal sealed class UserSaveOperation : ResponseReaderBase
{
    private StructuredData settingsField;
    
    /// <summary>
    /// Settings are required. The endpoint path starts at "/service/users/", and the device context
    /// is passed on as the endpoint.
    /// </summary>
    public UserSaveOperation(PackageInfo queue, DeviceInfo ctx, UserModel resultUser, StructuredData settings, IConnectionChannel manager) : base(queue, resultUser, manager)
    {
        if ((settings == null))
        {
            throw new System.ArgumentNullException("settings is null");
        }
        
        this.SetContext(settings);
        this.SetIdentifier("/service/users/");
        this.SetEndpoint(ctx);
    }
    
    public StructuredData GetContext()
    {
        return this.settingsField;
    }
    
    private void SetContext(StructuredData settings)
    {
        this.settingsField = settings;
    }
    
    protected override void PrepareRequest()
    {
        // The base preparation runs first. The location is then cleared and "/settings" is
        // appended to the name the base produced.
        base.PrepareRequest();
        base.SetLocation((UserModel) null);
        this.SetName(this.GetName() + "/settings");
    }
    
    protected override void WriteCustomData(ICommandSession representation)
    {
        using (representation.Bind())
        {
            // The revision sent is the settings' capacity. The "settings" key is unbound before
            // the settings write their own content.
            representation.BindNamed("revision", this.GetContext().Capacity());
            representation.UnbindNamed("settings");
            this.GetContext().WriteContent(representation);
        }
    }
    
    protected override void HandleCustomResponse(ResponseMessage baseResult)
    {
        // A new UserModel is built only when the reply document has both "revision" and
        // "settings". The success state below is set either way.
        if (((baseResult) != null) && (baseResult.GetDocument() != null) && (baseResult.GetDocument().HasKey("revision")) && (baseResult.GetDocument().HasKey("settings")))
        {
            this.SetLocation(new UserModel(this.GetSession(), new StructuredData(baseResult.GetDocument().GetItem("settings"), baseResult.GetDocument().GetItem("revision").GetString())));
        }
        
        this.SetState(JobState.FinishedWithSuccess);
    }
    
    protected override StepResult ProcessResponseWithError(ResponseMessage baseResult, ref CallResult decodeStrategy)
    {
        // A reply that reports an error can still carry settings and a revision, so they are taken
        // before the base error handling decides the result.
        if (baseResult.GetDocument() != null && baseResult.GetDocument().HasKey("revision") && baseResult.GetDocument().HasKey("settings"))
        {
            this.SetLocation(new UserModel(this.GetSession(), new StructuredData(baseResult.GetDocument().GetItem("settings"), baseResult.GetDocument().GetItem("revision").GetString())));
        }
        
        return base.ProcessResponseWithError(baseResult, ref decodeStrategy);
    }
}
