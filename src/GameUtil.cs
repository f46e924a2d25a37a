using UnityEngine;

/// <summary>
/// 游戏工具
/// </summary>
public static class GameUtil
{
    private const string KEY_LAST_PAGE = "game_util_last_enter_page";
    private const string KEY_PAGE_COUNT = "game_util_enter_page_count_";

    /// <summary>
    /// 记录进入的界面：最后进入的界面名和每个界面进入的次数
    /// </summary>
    public static void SaveEnterPage(string pageName)
    {
        PlayerPrefs.SetString(KEY_LAST_PAGE, pageName);
        PlayerPrefs.SetInt(KEY_PAGE_COUNT + pageName, GetEnterPageCount(pageName) + 1);
        PlayerPrefs.Save();
    }

    public static int GetEnterPageCount(string pageName)
    {
        return PlayerPrefs.GetInt(KEY_PAGE_COUNT + pageName, 0);
    }
}
