/*
 * Forwards page-view and button-click logs to the shared log sender, using PageNameZH as the page
 * name when no name is passed.
 */
using UnityEngine;

/// <summary>
/// 所有MonoBehaviour的基类
/// </summary>
public class BaseLTMonoBehaviour : MonoBehaviour {
	public string PageNameZH;
	
	public void SendPageLog(string to, string remark) {
		SendPageLog(PageNameZH, to, remark);
	}
	
	public void SendPageLog(string pageName, string to, string remark){
		AldeniaManager.instance.logSender.SendPageLog(true, pageName, to, remark);
	}
	
	public void SendButtonLog(string buttonName, string remark){
		SendButtonLog(PageNameZH, buttonName, remark);
	}
	
	public void SendButtonLog(string pageName, string buttonName, string remark){
		// Button logs reuse SendPageLog with false as the first argument, while page logs pass
		// true.
		AldeniaManager.instance.logSender.SendPageLog(false, pageName, buttonName, remark);
	}
}
