/*
 * Extends IUserProfile2 with a token getter and setter and a remembered flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine.SocialPlatforms;
internal interface IUserSettings : IUserProfile2
{
	string GetToken();

	void SetToken(string token);

	bool IsRemembered();

	void SetRemembered(bool remembered);
}
