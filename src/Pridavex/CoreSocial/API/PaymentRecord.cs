/*
 * Holds a payment that links a user, a product and a price. Each link is kept as a resolved object
 * (ResourceEntry, EntityCollection, ConfigValue) or as a plain string fallback. The id and
 * currency getters prefer the object and fall back to the string, and the matching setters drop
 * the object when a new non-null string disagrees with it. Data comes in through the IValueBag
 * override or ReadWithContext, which also builds the objects from a package and catalog. It goes
 * out through two ICommandSession writers: one binds only the name and ids, the other also nests
 * the objects and the remaining fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pridavex.CoreSocial.API.Model;

internal sealed class PaymentRecord : NamedObject
{

	/// <summary>
	/// Returned by GetUserId only while user is null; productId and currencyCode play the same role
	/// for product and price.
	/// </summary>
	private string userId;

	private string productId;

	private string currencyCode;

	private Dictionary<string, object> extras;

	/// <summary>
	/// Starts as DateTime.MaxValue in the user/product/price constructor until a value bag supplies
	/// one.
	/// </summary>
	private DateTime createdAt;

	private ResourceEntry user;

	private EntityCollection product;

	private string reference;

	private ConfigValue price;

	private PaymentState state;

	internal PaymentRecord(string name) : base(name)
	{
	}

	internal PaymentRecord(IValueBag values) : base(values)
	{
	}

	/// <summary>
	/// All three arguments are required. The product must also have a non-null Entity(), which
	/// ToString dereferences.
	/// </summary>
	internal PaymentRecord(ResourceEntry user, EntityCollection product, ConfigValue price) : base((string)null)
	{
		if (user == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582808060));
		}
		if (product == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582811326));
		}
		if (product.Entity() == null)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582811326));
		}
		if (price == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582809181));
		}
		this.SetUser(user);
		this.SetProduct(product);
		this.SetPrice(price);
		this.SetCreatedAt(DateTime.MaxValue);
	}

	/// <summary>
	/// The base name is looked up in values under the name key, with the source's name as second
	/// argument. When values is null it comes straight from the source, and it is null with
	/// neither. Objects are set before their ids because each id setter compares the new id with
	/// the object already present. values is applied last, so its keys win over copied fields.
	/// </summary>
	internal PaymentRecord(PaymentRecord source, IValueBag values) : base((values != null) ? values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582797173), (source != null) ? source.__nfc2816b2bacc0563f3ec3d51() : null).__nbc1cd1113cdeb30ac7da2e22() : ((source != null) ? source.__nfc2816b2bacc0563f3ec3d51() : null))
	{
		if (source != null)
		{
			this.SetUser(source.GetUser());
			this.SetUserId(source.GetUserId());
			this.SetProduct(source.GetProduct());
			this.SetProductId(source.GetProductId());
			this.SetPrice(source.GetPrice());
			this.SetCurrencyCode(source.GetCurrencyCode());
			this.SetExtras(source.GetExtras());
			this.SetCreatedAt(source.GetCreatedAt());
			this.SetReference(source.GetReference());
			this.SetState(source.GetState());
		}
		if (values != null)
		{
			this.__n2c7cb0a2f44687add4f29907(values);
		}
	}

	internal Dictionary<string, object> GetExtras()
	{
		return this.extras;
	}

	private void SetExtras(Dictionary<string, object> value)
	{
		this.extras = value;
	}

	public DateTime GetCreatedAt()
	{
		return this.createdAt;
	}

	private void SetCreatedAt(DateTime value)
	{
		this.createdAt = value;
	}

	public ResourceEntry GetUser()
	{
		return this.user;
	}

	private void SetUser(ResourceEntry value)
	{
		this.user = value;
	}

	/// <summary>
	/// The object's name wins over the stored string, which is only returned while user is null.
	/// </summary>
	public string GetUserId()
	{
		if (this.GetUser() == null)
		{
			return this.userId;
		}
		return this.GetUser().__nfc2816b2bacc0563f3ec3d51();
	}

	/// <summary>
	/// A non-null id that NameEquals rejects clears user: with a user named "a", SetUserId("b")
	/// leaves user null and GetUserId returning "b". A null id keeps the user.
	/// </summary>
	private void SetUserId(string value)
	{
		if (this.GetUser() != null && value != null && !this.GetUser().NameEquals(value))
		{
			this.SetUser(null);
		}
		this.userId = value;
	}

	public EntityCollection GetProduct()
	{
		return this.product;
	}

	private void SetProduct(EntityCollection value)
	{
		this.product = value;
	}

	public string GetProductId()
	{
		if (this.GetProduct() == null)
		{
			return this.productId;
		}
		return this.GetProduct().__nfc2816b2bacc0563f3ec3d51();
	}

	/// <summary>
	/// Same rule as SetUserId, checked against the product's name.
	/// </summary>
	private void SetProductId(string value)
	{
		if (this.GetProduct() != null && value != null && !this.GetProduct().NameEquals(value))
		{
			this.SetProduct(null);
		}
		this.productId = value;
	}

	public string GetReference()
	{
		return this.reference;
	}

	private void SetReference(string value)
	{
		this.reference = value;
	}

	public ConfigValue GetPrice()
	{
		return this.price;
	}

	private void SetPrice(ConfigValue value)
	{
		this.price = value;
	}

	public string GetCurrencyCode()
	{
		if (this.GetPrice() == null)
		{
			return this.currencyCode;
		}
		return this.GetPrice().Currency();
	}

	/// <summary>
	/// Compares with Currency() ignoring case under the invariant culture, so "usd" keeps a "USD"
	/// price while "EUR" drops it.
	/// </summary>
	private void SetCurrencyCode(string value)
	{
		if (this.GetPrice() != null && value != null && string.Compare(this.GetPrice().Currency(), value, StringComparison.InvariantCultureIgnoreCase) != 0)
		{
			this.SetPrice(null);
		}
		this.currencyCode = value;
	}

	public PaymentState GetState()
	{
		return this.state;
	}

	private void SetState(PaymentState value)
	{
		this.state = value;
	}

	/// <summary>
	/// Applies only the keys present in values, each through its setter so the object-versus-id
	/// rules hold. The state text goes through ParseState. The extras value is cast directly, so it
	/// must be a Dictionary&lt;string, object&gt; or null.
	/// </summary>
	internal override void __n2c7cb0a2f44687add4f29907(IValueBag values)
	{
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811306)))
		{
			this.SetProductId(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811306)).__nbc1cd1113cdeb30ac7da2e22());
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811354)))
		{
			this.SetUserId(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811354)).__nbc1cd1113cdeb30ac7da2e22());
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811339)))
		{
			this.SetCurrencyCode(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811339)).__nbc1cd1113cdeb30ac7da2e22());
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811378)))
		{
			this.SetReference(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811378)).__nbc1cd1113cdeb30ac7da2e22());
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582808960)))
		{
			this.SetState(ParseState(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582808960)).__nbc1cd1113cdeb30ac7da2e22()));
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582805600)))
		{
			this.SetCreatedAt(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582805600)).__nbc1cd1113cdeb30ac7da2e22());
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811424)))
		{
			this.SetExtras((Dictionary<string, object>)values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811424)).__nbc1cd1113cdeb30ac7da2e22());
		}
	}

	/// <summary>
	/// Short form: inside the session scope it binds the name when set, plus the product id, user
	/// id and currency code, read through the getters so resolved objects supply them.
	/// </summary>
	internal override void __n2c7cb0a2f44687add4f29907(ICommandSession session)
	{
		using (session.__n8dafb2a7d53b4bbfbf9d8097())
		{
			if (base.HasName())
			{
				session.BindNamed(StringTable2.art(-582797173), this.__nfc2816b2bacc0563f3ec3d51());
			}
			session.BindNamed(StringTable2.art(-582811306), this.GetProductId());
			session.BindNamed(StringTable2.art(-582811354), this.GetUserId());
			session.BindNamed(StringTable2.art(-582811339), this.GetCurrencyCode());
		}
	}

	/// <summary>
	/// Full form: each id is bound first. When the matching object is present, UnbindNamed runs
	/// with that object's key before the object writes itself into the same session. State is bound
	/// lower-cased, which ParseState reads back because it ignores case.
	/// </summary>
	internal override void Write(ICommandSession session)
	{
		using (session.__n8dafb2a7d53b4bbfbf9d8097())
		{
			if (base.HasName())
			{
				session.BindNamed(StringTable2.art(-582797173), this.__nfc2816b2bacc0563f3ec3d51());
			}
			session.BindNamed(StringTable2.art(-582811306), this.GetProductId());
			if (this.GetProduct() != null)
			{
				session.UnbindNamed(StringTable2.art(-582811404));
				this.GetProduct().Write(session);
			}
			session.BindNamed(StringTable2.art(-582811354), this.GetUserId());
			if (this.GetUser() != null)
			{
				session.UnbindNamed(StringTable2.art(-582811455));
				this.GetUser().Write(session);
			}
			session.BindNamed(StringTable2.art(-582811339), this.GetCurrencyCode());
			if (this.GetPrice() != null)
			{
				session.UnbindNamed(StringTable2.art(-582809181));
				this.GetPrice().SaveTo(session);
			}
			session.BindNamed(StringTable2.art(-582811378), this.GetReference());
			session.BindNamed(StringTable2.art(-582808960), FormatState(this.GetState()));
			session.BindNamed(StringTable2.art(-582805600), this.GetCreatedAt());
			if (this.GetExtras() != null)
			{
				session.UnbindNamed(StringTable2.art(-582811424));
				session.Bind(this.GetExtras());
			}
		}
	}

	/// <summary>
	/// Plain fields are read first. The user is built before the product because ResolveRequest
	/// receives GetUser(), which is whatever user is currently set, possibly null, when values has
	/// no user key.
	/// </summary>
	internal void ReadWithContext(PackageInfo package, ProviderCatalog catalog, IValueBag values)
	{
		if (package == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582807146));
		}
		if (catalog == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582811439));
		}
		this.__n2c7cb0a2f44687add4f29907(values);
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811455)))
		{
			this.SetUser(ResourceEntry.Create(package, values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811455))));
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811404)))
		{
			this.SetProduct(catalog.ResolveRequest(this.GetUser(), values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811404))));
		}
		if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809181)))
		{
			this.SetPrice(new ConfigValue(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809181))));
		}
	}

	/// <summary>
	/// Any failure, null or an unknown name included, is rethrown as ArgumentOutOfRangeException
	/// with the original as inner exception. Enum.Parse also accepts numeric text such as "3".
	/// </summary>
	private static PaymentState ParseState(string text)
	{
		try
		{
			return (PaymentState)Enum.Parse(typeof(PaymentState), text, ignoreCase: true);
		}
		catch (Exception ex)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582811478), ex);
		}
	}

	private static string FormatState(PaymentState value)
	{
		return value.ToString().ToLowerInvariant();
	}

	/// <summary>
	/// The name is quoted when present, otherwise replaced by a table placeholder. User and product
	/// details are added only when those objects are set.
	/// </summary>
	public override string ToString()
	{
		StringBuilder builder = new StringBuilder(StringTable2.art(-582811510));
		if (base.HasName())
		{
			builder.Append('"').Append(this.__nfc2816b2bacc0563f3ec3d51()).Append('"');
		}
		else
		{
			builder.Append(StringTable2.art(-582811503));
		}
		builder.Append(StringTable2.art(-582811550)).Append(this.GetState());
		builder.Append(StringTable2.art(-582811534)).Append(this.GetUserId()).Append('"');
		if (this.GetUser() != null)
		{
			builder.Append(StringTable2.art(-582811577)).Append(this.GetUser().Digest()).Append('"');
		}
		builder.Append(StringTable2.art(-582811572)).Append(this.GetProductId()).Append('"');
		if (this.GetProduct() != null)
		{
			builder.Append(StringTable2.art(-582811577)).Append(this.GetProduct().Entity().bon()).Append('"');
		}
		return builder.ToString();
	}
}
