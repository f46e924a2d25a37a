using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡结束时记录的任务卡（赢了记任务类型和数量，输了记-1和0），保存在PlayerUtils里
/// </summary>
public class TaskCardsManager {
    const string KEY = "task_cards_data";
    static TaskCardsManager _instance;
    List<TaskCardsData> datas = new List<TaskCardsData>();

    public static TaskCardsManager intance {
        get {
            if (_instance == null) {
                _instance = new TaskCardsManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 读存档，格式："itemID_itemNumber"，多个用逗号分隔
    /// </summary>
    public void Initialize() {
        datas.Clear();
        string str = PlayerUtils.GetString(KEY, "");
        if (string.IsNullOrEmpty(str)) {
            return;
        }
        string[] arr = str.Split(',');
        for (int i = 0; i < arr.Length; i++) {
            string[] wa = arr[i].Split('_');
            TaskCardsData data = new TaskCardsData();
            int.TryParse(wa[0], out data.itemID);
            if (wa.Length > 1) int.TryParse(wa[1], out data.itemNumber);
            datas.Add(data);
        }
    }

    public void saveTaskCardsData(TaskCardsData data) {
        datas.Add(data);
        List<string> arr = new List<string>();
        for (int i = 0; i < datas.Count; i++) {
            arr.Add(datas[i].itemID + "_" + datas[i].itemNumber);
        }
        PlayerUtils.Save(KEY, string.Join(",", arr.ToArray()));
    }
}
