/*
 * Builds a user record from a string-keyed dictionary of loosely typed values, and renders that
 * record back as one key=value line per field.
 */
using System.Collections.Generic;
using System.Text;

public class ThirdUser
{
	public string id;
	public string name;
	public string gender;
	public string locale;
	public string avatar;
	public int score;

	/// <summary>
	/// Returns null for null input, and a missing key leaves its field as an empty string.
	/// </summary>
	public static ThirdUser Parse(Dictionary<string, object> data)
	{
		if (data == null)
			return null;

		ThirdUser user = new ThirdUser();
		user.id = data.ContainsKey("id") ? data["id"].ToString() : "";
		user.name = data.ContainsKey("name") ? data["name"].ToString() : "";
		user.gender = data.ContainsKey("gender") ? data["gender"].ToString() : "";
		user.locale = data.ContainsKey("locale") ? data["locale"].ToString() : "";
		// A missing or non-numeric score leaves 0, since TryParse writes 0 on failure; for example
		// "12.5" gives 0.
		int.TryParse(data.ContainsKey("score") ? data["score"].ToString() : "0", out user.score);
		// The avatar field is read from the "icon" key.
		user.avatar = data.ContainsKey("icon") ? data["icon"].ToString() : "";
		return user;
	}

	/// <summary>
	/// Declared without override, so it hides object.ToString and runs only when called through a
	/// ThirdUser reference.
	/// </summary>
	public string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("id=" + id);
		sb.AppendLine("name=" + name);
		sb.AppendLine("gender=" + gender);
		sb.AppendLine("locale=" + locale);
		sb.AppendLine("score=" + score);
		sb.AppendLine("avatar=" + avatar);
		return sb.ToString();
	}
}
