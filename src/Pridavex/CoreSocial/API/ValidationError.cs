/*
 * Bit flags for validation failures that combine, e.g. EmailTaken | NameTooShort is 17.
 */
using System;
using UnityEngine.SocialPlatforms;
[Flags]
internal enum ValidationError
{
	EmailTaken = 1,
	EmailInvalid = 2,
	NameTaken = 4,
	NameInvalid = 8,
	NameTooShort = 16,
	ImageTooLarge = 32,
	UnsupportedMimeType = 64,
	NameTooLong = 128,
	NameInappropriate = 256
}
