/*
 * Loads task definitions from config files into four groups, keeps each task's progress,
 * completion and award flags in PlayerPrefs, and advances them when game events report progress.
 * Every stored value goes through MD5Code.Encode on write and MD5Code.Decode on read, under keys
 * built from the group number and task id. Daily tasks are a fixed-size selection redrawn once per
 * calendar day, and the chosen indices are saved so the same selection comes back on later loads
 * that day. Completed non-daily tasks are queued, announced through GameEventDispatcher and shown
 * one at a time by a coroutine, one per second, with the queue held back while a game is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The numeric values are the group numbers written into MainTaskModel.taskGroup and into every
/// PlayerPrefs key, so changing them orphans saved progress.
/// </summary>
public enum TaskGroupType
{
    主线任务=1,
    每日任务=2,
    成就任务=3,
    随机任务=4,
}

/// <summary>
/// Config rows store these as plain ints in taskType; checkTaskProgress casts them back to choose
/// how taskTargetValue is read.
/// </summary>
public enum TaskType
{
    开始游戏=1,
    角色升级=2,
    踢小动物=3,
    收集金币=4,
    商城消费=5,
    升级技能=6,
    游戏得分=7,
    使用道具=8,
    获得指定宠物=9,
    宠物升级=10,
    完成每日任务数量=11,
    击败Boss数量=12,
    关卡星星数=13,
    参加竞技场=14,
    游戏米数=15,
    游戏操作=16,
    满星关卡数=17,
    游戏获得道具=18,
    拥有角色数量=19,
    拥有指定角色=20,
    角色复活次数=21,
    击败Boss战小怪次数=22,
    获得坐骑数量=23,
    获得武器数量=24,
    获得宠物数量=25,
    获得指定坐骑=26,
    游戏中最高COMBO数=27,
}

/// <summary>
/// One task row from a config list; the serialized fields come from the config, and the
/// NonSerialized fields are runtime state that the TaskManager loaders restore from PlayerPrefs.
/// </summary>
[Serializable]
public class MainTaskModel
{
    public int taskId = 0;
    public int taskType = 0;
    public int taskGameModel = 0;
    public string taskTargetValue = "0";
    public string taskTitle = "-";
    public string taskDescript = "-";
    public string taskIconSpriteName = "-";
    public string taskRewardStr = "-";
    public int taskCanTotal = 0;

    /// <summary>
    /// Runtime progress counter; checkTaskProgress increments it and compares it with the target
    /// parsed from taskTargetValue.
    /// </summary>
    public int taskProgressValue = 0;
    /// <summary>
    /// taskGroup is not in the config; the loaders assign a TaskGroupType value after loading.
    /// </summary>
    [System.NonSerialized]
    public int taskGroup = 0;
    [System.NonSerialized]
    public bool isComplete = false;
    [System.NonSerialized]
    public bool isGotAward = false;
    /// <summary>
    /// Reward item built by Init from taskRewardStr; stays null until Init runs.
    /// </summary>
    Item item;
    public Item getItem()
    {
        return item;
    }
    /// <summary>
    /// Expects taskRewardStr as "id_count", e.g. "12_3" clones item 12 with count 3; a string
    /// without '_' has no arr[1].
    /// </summary>
    public void Init()
    {
        if (!string.IsNullOrEmpty(taskRewardStr))
        {
            int id;
            int count;
            string[] arr = this.taskRewardStr.Split('_');
            id = 0;
            count = 0;
            // TryParse leaves id or count at 0 when a part is not a number, rather than throwing.
            int.TryParse(arr[0], out id);
            int.TryParse(arr[1], out count);
            this.item = ItemManager.instance.CloneItem(id, count);
        }
    }
}


/// <summary>
/// TaskManager creates one instance with a null task and reuses it for each dispatch, overwriting
/// task each time, so listeners should read task during the dispatch.
/// </summary>
public class OnTaskCompleteEvent : GameEvent
{
    public const string EVT_TAG = "OnTaskCompleteEvent";
    public MainTaskModel task;
    public OnTaskCompleteEvent(MainTaskModel model) : base(EVT_TAG)
    {
        task = model;
    }
}


/// <summary>
/// Singleton component: Awake keeps the first instance across scene loads, and Start loads all task
/// data.
/// </summary>
public class TaskManager : MonoBehaviour
{

    /// <summary>
    /// Each list holds the shared MainTaskModel objects; curDailyTaskList and completedTaskList
    /// point to these same objects, so flag changes show up in all of them.
    /// </summary>
    public List<MainTaskModel> mainTaskList = null;
    public List<MainTaskModel> dailyTaskList = null;
    public List<MainTaskModel> achivieTaskList = null;
    public List<MainTaskModel> endlessTaskList = null;

    public int curMainTaskIndex = 0;
    public int curEndlessTaskIndex = 0;
    public int dailyTaskCount = 5;
    /// <summary>
    /// Has dailyTaskCount slots; each slot is an element of dailyTaskList picked by the saved
    /// random indices.
    /// </summary>
    public MainTaskModel[] curDailyTaskList = null;

    public static TaskManager instance;

    private const string MAIN_TASK_CFG_NAME = "MainTaskConfig";
    private const string DAILY_TASK_CFG_NAME = "DailyTaskConfig";
    private const string ACHIVIE_TASK_CFG_NAME = "AchivieTaskConfig";
    private const string ENDLESS_TASK_CFG_NAME = "EndlessTaskConfig";

    /// <summary>
    /// True between onGameStart and onGameOver; while true, completed tasks are queued without
    /// starting the tips display.
    /// </summary>
    private bool isGaming = false;
    /// <summary>
    /// Shared event instance; see OnTaskCompleteEvent.
    /// </summary>
    private OnTaskCompleteEvent mOnCompleteEvt = new OnTaskCompleteEvent(null);

    /// <summary>
    /// Queue of completed non-daily tasks waiting for their tip; index 0 is the one currently being
    /// shown.
    /// </summary>
    public List<MainTaskModel> completedTaskList = null;

    public void onTaskProgress(TaskType type, int param = 0, int gameModel = 1)
    {
    }

    /// <summary>
    /// Applies one progress event to a task: most types add 1 to progress (in memory and in
    /// storage) and complete the task at the target, while the "specific item" types complete at
    /// once on a matching param and record no progress.
    /// </summary>
    private void checkTaskProgress(MainTaskModel curTask, int param = 0)
    {
        bool canComplete = false;
        int targetValue = 0;

        TaskType type = (TaskType)curTask.taskType;

        switch (type)
        {
            case TaskType.开始游戏:
                // With taskGameModel 2 the target reads "mode_value": mode 1 counts toward value,
                // mode 2 completes at once when param equals value.
                if (curTask.taskGameModel == 2)
                {
                    String[] keyArr = curTask.taskTargetValue.Split('_');
                    // E.g. "1_3" counts each start and completes on the third; "2_7" completes
                    // only when param is 7.
                    if (int.Parse(keyArr[0]) == 1)
                    {
                        canComplete = true;
                        targetValue = int.Parse(keyArr[1]);
                    }
                    else if (int.Parse(keyArr[0]) == 2)
                    {
                        // Stored progress gets +1 here, but taskProgressValue in memory is not
                        // changed.
                        if (int.Parse(keyArr[1]) == param)
                        {
                            setTaskProgress(curTask.taskGroup, curTask.taskId, 1, false);
                            curTask.isComplete = true;
                            this.onTaskComplete(curTask);
                        }
                    }
                }
                else
                {
                    canComplete = true;
                    targetValue = int.Parse(curTask.taskTargetValue);
                }
                break;
            // Target "key_count": only events whose param equals key count, e.g. "5_10" needs ten
            // events with param 5.
            case TaskType.使用道具:
            case TaskType.游戏操作:
            case TaskType.游戏获得道具:
                string[] keys = curTask.taskTargetValue.Split('_');
                if (param == int.Parse(keys[0]))
                {
                    canComplete = true;
                    targetValue = int.Parse(keys[1]);
                    Debug.Log(((TaskType)curTask.taskType) + ", " + curTask.taskGroup);
                }
                break;
            // taskTargetValue is a single id; completion needs param equal to it, with no
            // counting.
            case TaskType.获得指定宠物:
            case TaskType.获得指定坐骑:
            case TaskType.拥有指定角色:
                targetValue = int.Parse(curTask.taskTargetValue);
                if (targetValue == param)
                {
                    curTask.isComplete = true;
                    this.onTaskComplete(curTask);
                }
                break;
            // Other types count every event; taskTargetValue is the plain count needed.
            default:
                canComplete = true;
                targetValue = int.Parse(curTask.taskTargetValue);
                break;
        }

        // Stored progress is added to (isOverride false), so it stays in step with the in-memory
        // increment.
        if (canComplete)
        {
            curTask.taskProgressValue++;
            setTaskProgress(curTask.taskGroup, curTask.taskId, 1);
            if (curTask.taskProgressValue >= targetValue)
            {
                curTask.isComplete = true;
                this.onTaskComplete(curTask);
            }
        }
    }
    /// <summary>
    /// Stores the completion flag for every group; daily tasks stop there, while the other groups
    /// are queued, announced and possibly shown.
    /// </summary>
    private void onTaskComplete(MainTaskModel task)
    {
        taskComplete(task.taskGroup, task.taskId);
        if (task.taskGroup != (int)TaskGroupType.每日任务)
        {
            completedTaskList.Add(task);
            mOnCompleteEvt.task = task;
            GameEventDispatcher.dispatcherEvent(OnTaskCompleteEvent.EVT_TAG, mOnCompleteEvt);
            // A count of exactly 1 means no tip chain is running yet; with more, the running chain
            // reaches the new entry through deleteOneCompleteTask.
            if (!isGaming && completedTaskList.Count == 1)
            {
                this.showTaskCompleteTips();
            }
        }
    }

    /// <summary>
    /// The endless task is chosen before the reset so that clearCantTotalTaskValue resets the newly
    /// chosen one.
    /// </summary>
    public void onGameStart()
    {
        isGaming = true;
        this.getRandomEndlessTask();
        this.clearCantTotalTaskValue();
    }

    private void getRandomEndlessTask()
    {
        // Unity's int Range excludes the upper bound, so the index is in [0, Count).
        curEndlessTaskIndex = UnityEngine.Random.Range(0,endlessTaskList.Count);
    }
    /// <summary>
    /// Shows tips for tasks that completed during the game, since onTaskComplete held them back
    /// while isGaming was true.
    /// </summary>
    public void onGameOver()
    {
        isGaming = false;
        if (completedTaskList.Count > 0)
        {
            this.showTaskCompleteTips();
        }
    }

    /// <summary>
    /// Called at each game start: an unfinished task with taskCanTotal other than 1 loses its
    /// progress, so it has to be done within one game, while taskCanTotal 1 lets progress carry
    /// across games.
    /// </summary>
    private void clearCantTotalTaskValue()
    {
        int i;
        int cou;
        if (!mainTaskList[curMainTaskIndex].isComplete)
        {
            // Covers the current main task, each current daily task, every achievement task and
            // the current endless task.
            if(mainTaskList[curMainTaskIndex].taskCanTotal != 1)
            {
                mainTaskList[curMainTaskIndex].taskProgressValue = 0;
                setTaskProgress(mainTaskList[curMainTaskIndex].taskGroup, mainTaskList[curMainTaskIndex].taskId, 0, true);
            }
        }
        
        cou = curDailyTaskList.Length;
        for (i = 0; i < cou; i++)
        {
            if (!curDailyTaskList[i].isComplete)
            {
                if (curDailyTaskList[i].taskCanTotal != 1)
                {
                    curDailyTaskList[i].taskProgressValue = 0;
                    setTaskProgress(curDailyTaskList[i].taskGroup, curDailyTaskList[i].taskId, 0, true);
                }
            }
        }

        cou = achivieTaskList.Count;
        for (i = 0; i < cou; i++)
        {
            if (!achivieTaskList[i].isComplete)
            {
                if (achivieTaskList[i].taskCanTotal != 1)
                {
                    achivieTaskList[i].taskProgressValue = 0;
                    setTaskProgress(achivieTaskList[i].taskGroup, achivieTaskList[i].taskId, 0, true);
                }
            }
        }

        if (!endlessTaskList[curEndlessTaskIndex].isComplete)
        {
            if (endlessTaskList[curEndlessTaskIndex].taskCanTotal != 1)
            {
                endlessTaskList[curEndlessTaskIndex].taskProgressValue = 0;
                setTaskProgress(endlessTaskList[curEndlessTaskIndex].taskGroup, endlessTaskList[curEndlessTaskIndex].taskId, 0, true);
            }
        }
    }

    /// <summary>
    /// Removes the tip just shown and starts the next one if the queue still has entries.
    /// </summary>
    public void deleteOneCompleteTask()
    {
        if(completedTaskList.Count>0)
            completedTaskList.RemoveAt(0);
        if (completedTaskList.Count > 0)
            this.showTaskCompleteTips();
    }

    private void showTaskCompleteTips()
    {
        // The coroutine is started by its method name, so renaming doTestShowTaskCompleteTips
        // breaks this call without a compile error.
        this.StartCoroutine("doTestShowTaskCompleteTips", completedTaskList[0]);
    }
    /// <summary>
    /// Logs the task, waits one second, then pops it through the singleton, which starts the next
    /// tip if any remain.
    /// </summary>
    IEnumerator doTestShowTaskCompleteTips(MainTaskModel task)
    {
        Debug.Log("doTestShowTaskCompleteTips:"+task.taskId+"_"+task.taskTitle);
        yield return new WaitForSeconds(1);
        TaskManager.instance.deleteOneCompleteTask();
    }

    /// <summary>
    /// Claiming a main task reward moves to the next main task and saves the index; the award flag
    /// is set for every group.
    /// </summary>
    public void getTaskAward(MainTaskModel task)
    {
        if (task.taskGroup == (int)TaskGroupType.主线任务)
        {
            curMainTaskIndex++;
            // The index is held at the last task, e.g. with 4 tasks going from 2 or from 3 both
            // end at 3.
            if (curMainTaskIndex >= mainTaskList.Count - 1)
            {
                curMainTaskIndex = mainTaskList.Count-1;
            }
            saveMianTaskIndex();
        }
        task.isGotAward = true;
        gotTaskAward(task.taskGroup, task.taskId, false);
    }

    void initTaskData()
    {
    }
    /// <summary>
    /// Resets stored progress, award and completion of the daily tasks picked by the saved indices;
    /// it runs only when the stored date differs from today.
    /// </summary>
    private void clearLocalDailyInfo()
    {
        int i;
        int[] dailyTaskRandom;
        if (isTodayFirstDailyTask)
        {
            dailyTaskRandom = this.getLocalDailyTask();
            for (i = 0; i < this.dailyTaskCount; i++)
            {
                setTaskProgress((int)TaskGroupType.每日任务, this.dailyTaskList[dailyTaskRandom[i]].taskId, 0, true);
                gotTaskAward((int)TaskGroupType.每日任务, this.dailyTaskList[dailyTaskRandom[i]].taskId, true);
                taskComplete((int)TaskGroupType.每日任务, this.dailyTaskList[dailyTaskRandom[i]].taskId, true);
            }
        }
    }

    /// <summary>
    /// Loads the four groups in order and then creates an empty completion queue.
    /// </summary>
    public void init()
    {
        loadMainTaskData();
        loadDailyTaskData();
        loadAchivieTaskData();
        loadEndlessTaskData();
        this.completedTaskList = new List<MainTaskModel>();
    }
    /// <summary>
    /// Loads into a temporary list and replaces mainTaskList only when something loaded, so a
    /// failed or empty load keeps the previous data.
    /// </summary>
    private void loadMainTaskData()
    {
        List<MainTaskModel> tmpList = new List<MainTaskModel>();
        // OnCfgUpdateResult is passed as the callback for this config name and reloads this group.
        FileUtil.loadConfig<List<MainTaskModel>>(MAIN_TASK_CFG_NAME, ref tmpList, OnCfgUpdateResult);
        if (tmpList != null && tmpList.Count > 0)
        {
            if (mainTaskList == null)
            {
                mainTaskList = new List<MainTaskModel>();
            }
            mainTaskList.Clear();
            mainTaskList.AddRange(tmpList);
            int groupIndex = (int)TaskGroupType.主线任务;
            // The saved main index is restored before the flags so the current task is known after
            // loading.
            curMainTaskIndex = getMainTaskIndex();
            MainTaskModel tmpTaskModel;
            for (int i = 0; i < mainTaskList.Count; i++)
            {
                tmpTaskModel = mainTaskList[i];
                tmpTaskModel.Init();
                // Restores flags and progress from PlayerPrefs using group 1 and the task's id.
                mainTaskList[i].isComplete = isTaskComplete(groupIndex, tmpTaskModel.taskId);
                mainTaskList[i].isGotAward = isGotTaskAward(groupIndex, tmpTaskModel.taskId);
                mainTaskList[i].taskProgressValue = getTaskProgress(groupIndex, tmpTaskModel.taskId);
                mainTaskList[i].taskGroup = groupIndex;
            }
        }
    }
    /// <summary>
    /// Parses rewards for all daily tasks, then fills curDailyTaskList from today's picks, drawing
    /// new ones on the first load of a day.
    /// </summary>
    private void loadDailyTaskData()
    {
        List<MainTaskModel> tmpList = new List<MainTaskModel>();
        FileUtil.loadConfig<List<MainTaskModel>>(DAILY_TASK_CFG_NAME, ref tmpList, OnCfgUpdateResult);
        if (tmpList != null && tmpList.Count > 0)
        {
            if (dailyTaskList == null)
            {
                dailyTaskList = new List<MainTaskModel>();
            }
            dailyTaskList.Clear();
            dailyTaskList.AddRange(tmpList);
            int listCount = dailyTaskList.Count;
            MainTaskModel tmpTaskModel;
            for (int i = 0; i < listCount; i++)
            {
                tmpTaskModel = dailyTaskList[i];
                tmpTaskModel.Init();
            }
            int groupIndex = (int)TaskGroupType.每日任务;
            // A new array is built on every load, so earlier references to curDailyTaskList keep
            // the old picks.
            curDailyTaskList = new MainTaskModel[dailyTaskCount];
            int[] dailyTaskRandom = new int[dailyTaskCount];
            // clearLocalDailyInfo must run before new indices are drawn, because it reads the
            // saved indices of the previous selection.
            if (isTodayFirstDailyTask)
            {
                // isTodayFirstDailyTask is still true at this point; it is only set to false at
                // the end of this method.
                clearLocalDailyInfo();
                dailyTaskRandom = this.getDailyTaskRandom(dailyTaskCount, 0, dailyTaskList.Count);
            }
            else
            {
                dailyTaskRandom = this.getLocalDailyTask();
            }

            for (int i = 0; i < dailyTaskCount; i++)
            {
                tmpTaskModel = dailyTaskList[i];
                // dailyTaskRandom holds indices into dailyTaskList; e.g. picks {3,0,4,1,2} put
                // dailyTaskList[3] in slot 0.
                curDailyTaskList[i] = dailyTaskList[dailyTaskRandom[i]];
                curDailyTaskList[i].isComplete = isTaskComplete(groupIndex, curDailyTaskList[i].taskId);
                curDailyTaskList[i].isGotAward = isGotTaskAward(groupIndex, curDailyTaskList[i].taskId);
                curDailyTaskList[i].taskProgressValue = getTaskProgress(groupIndex, curDailyTaskList[i].taskId);
                curDailyTaskList[i].taskGroup = groupIndex;
            }
            // The setter ignores the value and writes today's date, so later loads the same day
            // reuse the saved picks.
            isTodayFirstDailyTask = false;
        }
    }
    private void loadAchivieTaskData()
    {
        List<MainTaskModel> tmpList = new List<MainTaskModel>();
        FileUtil.loadConfig<List<MainTaskModel>>(ACHIVIE_TASK_CFG_NAME, ref tmpList, OnCfgUpdateResult);
        if (tmpList != null && tmpList.Count > 0)
        {
            if (achivieTaskList == null)
            {
                achivieTaskList = new List<MainTaskModel>();
            }
            achivieTaskList.Clear();
            achivieTaskList.AddRange(tmpList);

            int groupIndex = (int)TaskGroupType.成就任务;
            MainTaskModel tmpTaskModel;
            for (int i = 0; i < achivieTaskList.Count; i++)
            {
                tmpTaskModel = achivieTaskList[i];
                tmpTaskModel.Init();
                achivieTaskList[i].isComplete = isTaskComplete(groupIndex, tmpTaskModel.taskId);
                achivieTaskList[i].isGotAward = isGotTaskAward(groupIndex, tmpTaskModel.taskId);
                achivieTaskList[i].taskProgressValue = getTaskProgress(groupIndex, tmpTaskModel.taskId);
                achivieTaskList[i].taskGroup = groupIndex;
            }
        }
    }
    /// <summary>
    /// Loads straight into endlessTaskList with no reward parsing or restore of saved flags.
    /// </summary>
    private void loadEndlessTaskData()
    {
        FileUtil.loadConfig<List<MainTaskModel>>(ENDLESS_TASK_CFG_NAME, ref endlessTaskList, OnCfgUpdateResult);
    }

    /// <summary>
    /// Config callback: dispatches by config name to the matching loader; unknown names are
    /// ignored.
    /// </summary>
    public void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == MAIN_TASK_CFG_NAME)
        {
            loadMainTaskData();
        }
        else if (cfgName == DAILY_TASK_CFG_NAME)
        {
            loadDailyTaskData();
        }
        else if (cfgName == ACHIVIE_TASK_CFG_NAME)
        {
            loadAchivieTaskData();
        }
        else if (cfgName == ENDLESS_TASK_CFG_NAME)
        {
            loadEndlessTaskData();
        }
    }

    #region MonoBehaviour Event
    /// <summary>
    /// Keeps one instance: a second TaskManager destroys its own GameObject and returns before
    /// registering a listener.
    /// </summary>
    void Awake()
    {
        if (null != instance)
        {
            if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
        }
        instance = this;
        // The instance survives scene loads, so its lists and queue persist across scenes.
        DontDestroyOnLoad(gameObject);

        // Item count changes are turned into task progress by OnItemCountChanged.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChanged);
    }
    /// <summary>
    /// Loading runs in Start, after Awake has set instance.
    /// </summary>
    void Start()
    {
        this.init();
    }

    /// <summary>
    /// Writes in-memory progress with override for the current main task, the daily slots, all
    /// achievements and the current endless task, then flushes PlayerPrefs.
    /// </summary>
    void saveTaskData()
    {
        setTaskProgress((int)TaskGroupType.主线任务, curMainTaskIndex, mainTaskList[curMainTaskIndex].taskProgressValue, true);

        for (int i = 0; i < dailyTaskCount;i++)
        {
            setTaskProgress((int)TaskGroupType.每日任务, i, curDailyTaskList[i].taskProgressValue, true);
        }
        for (int i = 0; i < achivieTaskList.Count; i++)
        {
            setTaskProgress((int)TaskGroupType.成就任务, i, achivieTaskList[i].taskProgressValue, true);
        }

        setTaskProgress((int)TaskGroupType.随机任务, curEndlessTaskIndex, endlessTaskList[curEndlessTaskIndex].taskProgressValue, true);
        // The other save helpers only call SetString; this Save flushes their pending writes too.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the saved daily indices; when none are saved it parses the default "0,1,2,3,4,5".
    /// </summary>
    int[] getLocalDailyTask()
    {
        string sInfo = MD5Code.Decode(PlayerPrefs.GetString("dailyTaskRandom", MD5Code.Encode("0,1,2,3,4,5")));
        return TaskSystemUtils.stringToIntList(sInfo);
    }
    void saveDailyTaskRandom(int[] lsit)
    {
        PlayerPrefs.SetString("dailyTaskRandom", MD5Code.Encode(TaskSystemUtils.intListToString(lsit)));
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Draws num distinct indices in [min, max) and saves them at once so reloads the same day
    /// reuse them.
    /// </summary>
    int[] getDailyTaskRandom(int num, int min, int max)
    {
        int[] lsit = TaskSystemUtils.getRandomIntList(num, min, max);
        this.saveDailyTaskRandom(lsit);
        return lsit;
    }

    /// <summary>
    /// Saved main task index, 0 when nothing is saved.
    /// </summary>
    int getMainTaskIndex()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("mainTask_curIndex", MD5Code.Encode("0"))));
    }
    /// <summary>
    /// Only sets the value; it reaches disk when PlayerPrefs.Save is called elsewhere.
    /// </summary>
    void saveMianTaskIndex()
    {
        PlayerPrefs.SetString("mainTask_curIndex", MD5Code.Encode("" + curMainTaskIndex));
    }

    /*
     * 任务系统存档
     */
    void setTaskProgress(int taskGroup, int taskId, int addVal, bool isOverride = false)
    {
        // Override stores addVal as is; otherwise it adds to the stored value, e.g. stored 2 and
        // addVal 1 store 3.
        if (isOverride)
        {
            PlayerPrefs.SetString("task_progress_" + taskGroup + "_" + taskId, MD5Code.Encode("" + addVal));
        }
        else
        {
            int tmpVal = addVal + this.getTaskProgress(taskGroup, taskId);
            PlayerPrefs.SetString("task_progress_" + taskGroup + "_" + taskId, MD5Code.Encode("" + tmpVal));
        }
    }
    int getTaskProgress(int taskGroup, int taskId)
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("task_progress_" + taskGroup + "_" + taskId, MD5Code.Encode("0"))));
    }

    /// <summary>
    /// True only when the stored value parses to 1; a missing key reads as 0.
    /// </summary>
    bool isGotTaskAward(int taskGroup, int taskId)
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("task_gotAward_" + taskGroup + "_" + taskId, MD5Code.Encode("0")))) == 1 ? true : false;
    }
    /// <summary>
    /// isReset writes "0"; otherwise "1" marks the award as taken.
    /// </summary>
    void gotTaskAward(int taskGroup, int taskId, bool isReset = false)
    {
        PlayerPrefs.SetString("task_gotAward_" + taskGroup + "_" + taskId, MD5Code.Encode(isReset ? "0" : "1"));
    }

    /// <summary>
    /// isReset writes "0", as clearing daily tasks does with progress and award. Otherwise it
    /// writes "1".
    /// </summary>
    void taskComplete(int taskGroup, int taskId, bool isReset = false)
    {
        PlayerPrefs.SetString("task_isComplete_" + taskGroup + "_" + taskId, MD5Code.Encode(isReset ? "0" : "1"));
    }
    /// <summary>
    /// Same reading rule as isGotTaskAward, on the completion key.
    /// </summary>
    bool isTaskComplete(int taskGroup, int taskId)
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("task_isComplete_" + taskGroup + "_" + taskId, MD5Code.Encode("0")))) == 1 ? true : false;
    }

    /// <summary>
    /// True when the stored date string differs from today's, so a missing key counts as a new day.
    /// </summary>
    public bool isTodayFirstDailyTask
    {
        // Whatever value is assigned, the setter stores today's short date and saves.
        set {
            PlayerPrefs.SetString("lastLoginData", MD5Code.Encode("" + System.DateTime.Now.ToShortDateString()));
            PlayerPrefs.Save();
        }
        // Compares ToShortDateString text, so the result follows the current culture's date
        // format.
        get {
            string date = MD5Code.Decode(PlayerPrefs.GetString("lastLoginData", MD5Code.Encode("0-0-0")));
            if (date != ("" + System.DateTime.Now.ToShortDateString()))
            {
                return true;
            }
            return false;
        }
    }
    #endregion

    #region 收到GameEvent
    /// <summary>
    /// Maps item type to two progress events: a count event with param 0 and a specific event
    /// carrying the item id minus an offset, e.g. role item 105 gives 5.
    /// </summary>
    public void OnItemCountChanged(object sender, GameEvent evt)
    {
        ItemCountChangeEvent eItem = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(eItem.itemId);

        // The "skin" tag and other tags produce no progress.
        if (item.tag == "role")
        {
            TaskManager.instance.onTaskProgress(TaskType.拥有角色数量, 0, 1);
            TaskManager.instance.onTaskProgress(TaskType.拥有指定角色, eItem.itemId - 100, 1);
        }
        else if (item.tag == "pet")
        {
            TaskManager.instance.onTaskProgress(TaskType.获得宠物数量, 0, 1);
            TaskManager.instance.onTaskProgress(TaskType.获得指定宠物, eItem.itemId - 31, 1);
        }
        else if (item.tag == "rider")
        {
            TaskManager.instance.onTaskProgress(TaskType.获得坐骑数量, 0, 1);
            TaskManager.instance.onTaskProgress(TaskType.获得指定坐骑, eItem.itemId - 31, 1);
        }
        else if (item.tag == "skin")
        {
        }
    }
    #endregion
}

public class TaskData
{
    
}

/// <summary>
/// Helpers for storing daily picks as comma-separated text and drawing distinct random indices.
/// </summary>
public class TaskSystemUtils
{
    /// <summary>
    /// Joins with trailing commas and then drops the last one, e.g. {3,0,4} gives "3,0,4"; the
    /// source needs at least one element.
    /// </summary>
    public static string intListToString(int[] source)
    {
        string targetStr = "";
        for (int i = 0; i < source.Length; i++)
        {
            targetStr += source[i] + ",";
        }
        targetStr = targetStr.Remove(targetStr.Length - 1);
        return targetStr;
    }
    /// <summary>
    /// Inverse of intListToString; int.Parse throws on any part that is not an integer.
    /// </summary>
    public static int[] stringToIntList(string str)
    {
        String[] arr = str.Split(',');
        int[] resultArr = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            resultArr[i] = int.Parse(arr[i]);
        }
        return resultArr;
    }

    /// <summary>
    /// Returns num distinct ints in [min, max) in shuffled order; max minus min must be at least
    /// num for that many distinct values to exist.
    /// </summary>
    public static int[] getRandomIntList(int num, int min, int max)
    {
        // Seeded from the clock ticks, cast unchecked so the long value wraps into an int.
        System.Random RNum = new System.Random(unchecked((int)DateTime.Now.Ticks));
        int[] arrResult = new int[num];
        // Every slot starts outside the range, so the check in getRandomNum ignores the slots not
        // drawn yet.
        for (int j = 0; j < num; j++)
        {
            arrResult[j] = min - 1;
        }
        int arrTmp = 0;
        for (int i = 0; i < num; i++)
        {
            arrTmp = RNum.Next(min, max);
            // getRandomNum redraws until the value is not already in arrResult, which keeps the
            // entries distinct.
            arrResult[i] = getRandomNum(arrResult, arrTmp, min, max, RNum);
        }
        // The draw is shuffled again with Unity's random generator.
        randomList(ref arrResult);
        return arrResult;
    }
    /// <summary>
    /// Swaps each position with a random position in the whole array.
    /// </summary>
    private static void randomList(ref int[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            int tmp1 = UnityEngine.Random.Range(0, list.Length);
            if (tmp1 != i)
            {
                int tmp2 = list[i];
                list[i] = list[tmp1];
                list[tmp1] = tmp2;
            }
        }
    }

    /// <summary>
    /// Scans the whole array, including slots still holding min - 1; on a match it draws again and
    /// checks the new value from the start.
    /// </summary>
    private static int getRandomNum(int[] arrNum, int tmp, int min, int max, System.Random rnd)
    {
        for (int i = 0; i <= arrNum.Length - 1; i++)
        {
            if (arrNum[i] == tmp)
            {
                tmp = rnd.Next(min, max);
                return getRandomNum(arrNum, tmp, min, max, rnd);
            }
        }
        return tmp;
    }
}
