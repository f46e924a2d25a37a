/*
 * Two Unity components receive a string result, pass it to a stored callback, then destroy
 * themselves; both survive scene loads until that happens.
 */
using UnityEngine;

internal class OnStringResult : MonoBehaviour
{
	internal System.Action<string> callback = null;
	/// <summary>
	/// When false, the component stays after OnResult, so later results reach the same callback.
	/// </summary>
	internal bool autoDestroy = true;
	internal void OnResult(string data)
	{
		callback.Invoke(data);
		if (autoDestroy)
		{
			// A host object whose name contains SDKLinkUI keeps its GameObject and drops only this
			// component; any other host object is destroyed whole.
			if (this.gameObject.name.Contains("SDKLinkUI"))
			{
				Destroy(this);
			}
			else
			{
				DestroyObject(this.gameObject);
			}
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
internal class OnShareResult : MonoBehaviour
{
    internal System.Action<bool> callback = null;
    internal void OnResult(string data)
    {
        int temp = 0;
        int.TryParse(data, out temp);
        // Success is reported only when data parses to 1; unparsable text leaves temp at 0 and
        // reports false.
        if (temp == 1)
        {
            callback(true);
        }
        else
        {
            callback(false);
        }
		DestroyObject (this.gameObject);
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
