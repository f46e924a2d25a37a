using System;

sealed class QueryBuilder
{
  private QueryMode mode;
  private QueryKind kind;
  private bool skipCredentials;
  private uint timeout;

  public QueryBuilder(QueryKind kind, QueryMode mode)
  {
    SetKind(kind);
    SetMode(mode);
    SetSkipCredentials(true);
  }

  public QueryBuilder(QueryKind kind, QueryMode mode, bool skipCredentials, uint timeout)
  {
    SetKind(kind);
    SetMode(mode);
    SetSkipCredentials(skipCredentials);
    SetTimeout(timeout);
  }

  public QueryMode GetMode()
  {
    return this.mode;
  }

  public void SetMode(QueryMode value)
  {
    this.mode = value;
  }

  public QueryKind GetKind()
  {
    return kind;
  }

  public void SetKind(QueryKind value)
  {
    kind = value;
  }

  public bool SkipCredentials()
  {
    return skipCredentials;
  }

  public void SetSkipCredentials(bool value)
  {
    skipCredentials = value;
  }

  public uint GetTimeout()
  {
    return timeout;
  }

  public void SetTimeout(uint value)
  {
    timeout = value;
  }

  internal AuthenticatorBase BuildQuery(string query, PackageInfo package)
  {
    ServiceRequest2 request;
    switch (GetKind())
    {
      case QueryKind.Write:
        request = new ServiceRequest2(StringTable2.art(-582779375));
        request.SetSort(StringTable2.art(-582779163), ServiceRequest2.SortOrder.Value);
        switch (GetMode())
        {
          case QueryMode.DownloadAndClientDecrypterEncrypt:
            request.AddParameter(StringTable2.art(-582779413), query);
            break;
          case QueryMode.XmlAndClientEncrypter:
            request.AddParameter(StringTable2.art(-582779163), query);
            break;
          case QueryMode.JsonAndDefaultEncrypter:
            request.AddParameter(StringTable2.art(-582779413), query);
            break;
          default:
            throw new ArgumentOutOfRangeException(StringTable2.art(-582779453));
        }
        break;
      case QueryKind.Read:
        request = new ServiceRequest2(StringTable2.art(-582779438));
        request.AddParameter(StringTable2.art(-582779134), query);
        request.SetSort(StringTable2.art(-582779163), ServiceRequest2.SortOrder.Value);
        break;
      default:
        throw new ArgumentOutOfRangeException(StringTable2.art(-582779484));
    }
    if (!SkipCredentials())
    {
      if (null == package || false == package.HasName())
      {
        throw new ArgumentNullException(StringTable2.art(-582807146));
      }
      request.AddParameter(StringTable2.art(-582779467), package.__nfc2816b2bacc0563f3ec3d51());
    }
    return request;
  }
}
