/// <summary>
/// Plain holder pairing one language key with its text.
/// </summary>
public class LanguageVO {
	public string key;
	public string value;
}
