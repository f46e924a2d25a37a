/*
 * Flags enum, so providers combine: Facebook | Twitter is 3.
 */
using System;
[Flags]
internal enum SocialProvider
{
	Facebook = 1,
	Twitter = 2
}
