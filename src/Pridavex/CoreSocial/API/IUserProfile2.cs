using System.Text;
/// <summary>
/// Source name, label and tag, a Describe lookup by key, and Open returning an IPridavexSession.
/// </summary>
internal interface IUserProfile2
{
	string SourceName();

	string SourceLabel();

	string SourceTag();

	IPridavexSession Open(string url, Encoding encoding, string contentType, LocalizedAsset asset);

	string Describe(string key);
}
