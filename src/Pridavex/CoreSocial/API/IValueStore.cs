/*
 * Enumerable store of string-keyed object values, written through SetValue; DefaultMember names
 * Item as its default member.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SocialPlatforms;
[DefaultMember("Item")]
internal interface IValueStore : IEnumerable<KeyValuePair<string, object>>, IEnumerable
{
	void SetValue(string key, object value);
}
