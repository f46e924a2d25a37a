/*
 * Builds a paged product search for a package. The search is filtered by product kind, by the
 * string passed as productVersion and read back through GetLocale, and by tags that must all match
 * or of which at least one must match. The constructor validates the package and tags and stores
 * the settings. PrepareRequest picks the service path by product kind and attaches tag parameters
 * through createValidAPIPath. WriteCustomData writes the package, endpoint, locale and that filter
 * into the request. LoadItems turns the response list into ResourceEntry objects.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

internal sealed class ProductSearchRequest : PagedListRequest
{
	private ItemSource _productType;
	private string[] _productReferenceNames;
	private RequirementMode _contentVerificationCriteria;
	private string _productVersion;

	public ProductSearchRequest(PackageInfo session, UserModel mode, DeviceInfo ticket, ItemSource productType, String productVersion, String[] productReferenceNames, RequirementMode contentVerificationCriteria, IConnectionChannel requestCompletionCallback) : base(session, mode, requestCompletionCallback)
	{
		if (session == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(-582807146));
		}
		// The package must also have both a name and a version. Otherwise the constructor throws
		// ArgumentOutOfRangeException with the same parameter name as the null case.
		if (!session.HasName() || !session.HasVersion())
		{
			throw new ArgumentOutOfRangeException(StringTable2.GetString(-582807146));
		}
		// Only null is rejected. An empty array is allowed and means that no tag filter is added.
		if (productReferenceNames == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(-582808157));
		}
		// Default is rejected early; PrepareRequest would otherwise throw for it later.
		if (productType == ItemSource.Default)
		{
			throw new ArgumentOutOfRangeException(StringTable2.GetString(-582804070), StringTable2.GetString(-582787037));
		}
		SetEndpoint(ticket);
		SetIdentifier(StringTable2.GetString(-582786823));
		SetCursor(LongRange.Empty);
		setProductType(productType);
		setProductVersion(productVersion);
		setProductReferenceNames(productReferenceNames);
		setContentVerificationCriteria(contentVerificationCriteria);
	}

	public ItemSource GetProductType()
	{
		return _productType;
	}

	private void setProductType(ItemSource productType)
	{
		_productType = productType;
	}

	public String[] GetTags()
	{
		return _productReferenceNames;
	}

	private void setProductReferenceNames(String[] productReferenceNames)
	{
		this._productReferenceNames = productReferenceNames;
	}

	public RequirementMode GetTagMatchMode()
	{
		return _contentVerificationCriteria;
	}

	private void setContentVerificationCriteria(RequirementMode contentVerificationCriteria)
	{
		_contentVerificationCriteria = contentVerificationCriteria;
	}

	public String GetLocale()
	{
		return _productVersion;
	}

	private void setProductVersion(String productVersion)
	{
		_productVersion = productVersion;
	}

	protected override void PrepareRequest()
	{
		logInfo(StringTable2.GetString(-582783845) + Session().GetIdentifier() + StringTable2.GetString(-582787010));

		// Coin packs and both content kinds use the same action string. Content for a specific
		// version adds a header holding the session version, while the all-versions kind leaves it
		// out. Any other kind throws.
		switch (GetProductType())
		{
			case ItemSource.CoinPacks :
			{
				SetFilter(createValidAPIPath(StringTable2.GetString(-582787061), StringTable2.GetString(-582785054)));
			}
			break;

			case ItemSource.DownloadableContent :
			{
				SetFilter(createValidAPIPath(StringTable2.GetString(-582785032), StringTable2.GetString(-582785054)).AddHeader(StringTable2.GetString(-582785069), Session().Version().ToString()));
			}
			break;

			case ItemSource.DownloadableContentForAllGameVersions :
			{
				SetFilter(createValidAPIPath(StringTable2.GetString(-582785032), StringTable2.GetString(-582785054)));
			}
			break;

			default :
			{
				throw new InvalidOperationException(StringTable2.GetString(-582785114) + GetProductType());
			}
		}
	}

	private ServiceRequest2 createValidAPIPath(String resourceName, String resourceAction)
	{
		ServiceRequest2 apiPath = new ServiceRequest2(resourceName, resourceAction);
		// With no tags, no parameter is added and the match mode is never checked. With tags such
		// as {"a","b"}, RequiresAll adds them under the key also used for the constructor's tags
		// argument, and RequiresOneOrMore adds them under a different key. Any other mode throws.
		if (GetTags().Length > 0)
		{
			switch (GetTagMatchMode())
			{
				case RequirementMode.RequiresAll :
				{
					apiPath.AddParameterValues(StringTable2.GetString(-582808157), GetTags());
					break;
				}
				case RequirementMode.RequiresOneOrMore :
				{
					apiPath.AddParameterValues(StringTable2.GetString(-582785138), GetTags());
					break;
				}
				default :
				{
					throw new InvalidOperationException(StringTable2.GetString(-582785184) + GetTagMatchMode());
				}
			}
		}
		return apiPath;
	}

	protected override void WriteCustomData(ICommandSession networkDataRequestContext)
	{
		using (networkDataRequestContext.Bind())
		{
			networkDataRequestContext.BindNamed(StringTable2.GetString(-582807130), GetSession().GetIdentifier());
			networkDataRequestContext.BindNamed(StringTable2.GetString(-582810358), GetEndpoint().GetIdentifier());
			// Null and empty strings both leave out the locale entry.
			if (!String.IsNullOrEmpty(GetLocale()))
			{
				networkDataRequestContext.BindNamed(StringTable2.GetString(-582801602), GetLocale());
			}
			networkDataRequestContext.UnbindNamed(StringTable2.GetString(-582785206));

			Filter().WriteContent(networkDataRequestContext, GetExecutor().GetSession());

			// Statistics receive the context only after the filter content has been written into
			// it.
			GetExecutor().GetSession().GetStatistics().appendContext(StringTable2.GetString(-582786946), networkDataRequestContext);
		}
	}

	protected override IList LoadItems(ResponseMessage serverResponse)
	{
		List<ResourceEntry> result = new List<ResourceEntry>();
		// A missing response, data bag or list key yields an empty list rather than null.
		if ((serverResponse != null) && (serverResponse.getDataResponse() != null) && serverResponse.getDataResponse().containsKey(StringTable2.GetString(-582797742)))
		{
			ResourceEntry product;
			foreach (IValueBag productResponse in serverResponse.getDataResponse().getValue(StringTable2.GetString(-582797742)).getValues())
			{
				// Entries without the inner key are skipped, and so are entries for which
				// ResourceEntry.Create returns null. The list can therefore be shorter than the
				// response.
				if (productResponse.containsKey(StringTable2.GetString(-582808060)))
				{
					product = ResourceEntry.Create(Session(), productResponse.getValue(StringTable2.GetString(-582808060)));
					if (product != null)
					{
						result.Add(product);
					}
				}
			}
		}
		return result;
	}
}
