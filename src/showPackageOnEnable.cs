/*
 * On each enable, reads a comma-separated push config and rolls a chance for each entry whose page
 * matches curPage. A successful roll starts a coroutine that may show a package two frames later.
 * pagesCounts is static, so counts per entry persist across every instance and every enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ValbeVo;

/// <summary>
/// 用于界面显示时检测，显示礼包弹出
/// </summary>
public class showPackageOnEnable : MonoBehaviour {

    static Dictionary<string, int> pagesCounts = new Dictionary<string, int>();
    public PayPosCustom curPage;
    

    public void OnEnable()
    {
        string packageRandomControl = DataController.instance.PackagePushControls();

        if (!string.IsNullOrEmpty(packageRandomControl))
        {
            string[] splitPackagesAndProbability = packageRandomControl.Split(',');

            for (int i = 0; i < splitPackagesAndProbability.Length; i++)
            {
                // Each entry reads type_page_chance_max. For example, 122_5_30_2 targets package
                // 122 on page 5 with a 30-in-100 chance and at most 2 rolls. The count rises on
                // every roll, whether or not it succeeds.
                string[] splitString = splitPackagesAndProbability[i].Split('_');

                if (splitString[1] == ((int)curPage).ToString())
                {
                    if (int.Parse(splitString[3]) > 0 && pagesCounts.ContainsKey(splitPackagesAndProbability[i]))
                    {
                        // A max of 0 or less means no cap. Otherwise an entry stops rolling after
                        // that many enables of its page.
                        if (pagesCounts[splitPackagesAndProbability[i]] >= int.Parse(splitString[3]))
                        {//超过最大弹出次数

                            // continue skips only this entry; later entries for this page are
                            // still checked.
                            continue;
                        }
                    }
                    if (!pagesCounts.ContainsKey(splitPackagesAndProbability[i]))
                    {
                        pagesCounts.Add(splitPackagesAndProbability[i], 0);
                    }
                    
                    // Random.Range(0, 100) yields 0 to 99, so a chance of 30 succeeds on 30 of the
                    // 100 values.
                    if (UnityEngine.Random.Range(0, 100) < int.Parse(splitString[2]))
                    {
                        StartCoroutine(tryShowPackage(int.Parse(splitString[0]), int.Parse(splitString[1])));
                    }

                    pagesCounts[splitPackagesAndProbability[i]]++;
                }
            }
        }
    }

    System.Collections.IEnumerator tryShowPackage(int packageType,int page)
    {
        yield return null;
        yield return null;
        
        // Type 803 opens the VIP panel for players without VIP. Types 122, 123, 130 and 131 push
        // their package unless isGet is true. Any other type shows nothing.
        if (packageType == 803)//幸运屋+礼包
        {
			if (!VIPManager.HasVip())
			{
				UIManager.instance.ShowPanel(UIPanelNames.VIPUI, 0);
			}
        }

        else if(packageType == 122 || packageType == 123 || packageType == 130 || packageType == 131)
        {
            if (!PackageManager.instance.getPackageConfig(packageType).isGet())
            {
                PackagePushUI.showPackagePushUI(packageType, Vector2.one * 0.5f, (PayPosCustom)page, false, null, true);
            }
        }
    }
}
