/*
 * Releases a defending wave in order from enemyCtrlList and, on the same clock curTime, activates
 * obstacles and camera-shake triggers once their appearTime is reached. OnUpdate runs NextEnemy
 * with the clock unlocked so curTime advances at most once per frame, then relocks it. NextEnemy
 * also applies pending stand and camera entries whose number is at or below the current group id.
 * The stop ends through EndStop once enemies, obstacles and triggers are used up.
 */
using System.Collections.Generic;
using UnityEngine;
using Data;

/// <summary>
/// 成群DuckStop
/// </summary>
public class DefendEnemyStop : AttackEnemyStopBase {

    /// <summary>
    /// Cap on live enemies while the next pending one belongs to the last spawned enemy's group;
    /// OnHit and stand entries reset it.
    /// </summary>
    [HowinInspectorHide]
    public int maxEnemyCount = 2;

    List<EnemyBase> enemyList = new List<EnemyBase>();

    /// <summary>
    /// False only for the first NextEnemy call in OnUpdate, so the recursive calls that spawn
    /// several enemies in one frame do not add deltaTime again.
    /// </summary>
    private bool timeUpdateLock = false;

    [HowinInspectorLabel("批次间隔时间")]
    public float groundTimeTotal = 2;

    private float curTime;

    /// <summary>
    /// Gap between groups: refilled to groundTimeTotal while enemies are alive and drained once the
    /// live list empties.
    /// </summary>
    private float groundTimeCurr;

    private int preCount;

    public override void OnHit()
    {
        // A hit restores the default cap of 2 and restarts the clock before the base handling
        // runs.
        maxEnemyCount = 2;
        curTime = 0;
        base.OnHit();
    }

    protected override void OnUpdate()
    {
        timeUpdateLock = false;

        NextEnemy();

        timeUpdateLock = true;

        // Lists are consumed from the front, and index 0 serves as a quick check before scanning.
        // RemoveAt(i--) keeps the scan on the element that slid into the removed slot.
        if (defendObstacleList.Count > 0 && curTime >= defendObstacleList[0].appearTime)
        {
            for (int i = 0; i < defendObstacleList.Count; i++)
            {
                if (curTime >= defendObstacleList[i].appearTime)
                {
                    defendObstacleList[i].gameObject.SetActive(true);
                    defendObstacleList[i].OnStart();
                    defendObstacleList.RemoveAt(i--);

                    // After removal, i equals Count minus one only when the removed item was the
                    // last in the list, so the end check runs once the final pending obstacle has
                    // started.
                    if (i == defendObstacleList.Count - 1)
                    {
                        if (DefendShakeTriggerOver() && enemyCtrlList.Count == 0)
                        {
                            EndStop(1f);
                        }
                    }
                }
            }
        }

        if (shakeCameraTriggerList.Count > 0 && curTime >= shakeCameraTriggerList[0].appearTime)
        {
            for (int i = 0; i < shakeCameraTriggerList.Count; i++)
            {
                if (curTime >= shakeCameraTriggerList[i].appearTime)
                {
                    shakeCameraTriggerList[i].OnStart();
                    shakeCameraTriggerList.RemoveAt(i--);

                    if (i == shakeCameraTriggerList.Count - 1)
                    {
                        if (DefendEnemyObstacleOver() && enemyCtrlList.Count == 0)
                        {
                            EndStop(1f);
                        }
                    }
                }
            }
        }
    }

    void NextEnemy()
    {
        if (CheckNextEnemy())
        {
            if (!timeUpdateLock)
            {
                curTime += Time.deltaTime;
            }
            if (enemyCtrlList.Count == 0)
                return;

            // Stand and camera entries are applied before the appearTime check, so they fire as
            // soon as the group is reached, even if its enemy spawns later.
            DefendEnemyData valData = enemyCtrlList[0].defendEnemyData;
            NextStand(valData.groupId);
            NextCamera(valData.groupId);

            if (curTime >= valData.appearTime)
            {
                enemyList.Add(enemyCtrlList[0].CreateEnemy(RemoveEnemyEvt));
                enemyCtrlList.RemoveAt(0);

                // Recursing lets every enemy whose appearTime has passed spawn in the same frame,
                // within the same-group cap.
                NextEnemy();
            }
        }
    }

    void NextStand(int groundId)
    {
        if (standList == null || standList.Count == 0 || standList[0] == null)
            return;

        StandAttackEnemyVO objVal = standList[0];
        // A stand entry applies once its standID is at or below the current group id; a zero count
        // keeps the previous cap, and a cap of zero falls back to 2.
        if (objVal.standID <= groundId)
        {
            PlayerControl.Instance.PlayerStop(objVal.standYRot, objVal.standDuration);
            if (objVal.standEnmeyCount > 0)
            {
                maxEnemyCount = objVal.standEnmeyCount;
            }
            if (maxEnemyCount == 0)
                maxEnemyCount = 2;
            standList.RemoveAt(0);
        }
    }
    void NextCamera(int groundId)
    {
        if (cameraList == null || cameraList.Count == 0 || cameraList[0] == null)
            return;

        // Ids above 100 drop every camera entry except the last, so Clear, passing 999, applies
        // only the final entry, provided its number is at most 999.
        if (groundId > 100)
        {
            cameraList.RemoveRange(0, cameraList.Count - 1);
        }

        if (GetCameraNum(cameraList[0]) <= groundId)
        {
            cameraList[0].SetParam();
            cameraList.RemoveAt(0);
        }
    }
    int GetCameraNum(CameraParameterRecorder objVal)
    {
        // The number is whatever follows the first cameraTagLength characters of notes; if those
        // characters are the tag and the rest is 12, this returns 12.
        return int.Parse(objVal.notes.Substring(cameraTagLength, objVal.notes.Length - cameraTagLength));
    }

    bool CheckNextEnemy()
    {
        // While enemies are alive, another spawn is allowed only if the next pending enemy shares
        // the last spawned enemy's group and the cap is not reached; a new group waits until the
        // list empties.
        if (enemyList.Count > 0)
        {
            if (groundTimeCurr <= 0)
                groundTimeCurr = groundTimeTotal;

            if (enemyCtrlList.Count > 0)
            {
                if (enemyList[enemyList.Count - 1].groupId == enemyCtrlList[0].defendEnemyData.groupId)
                {
                    return enemyList.Count < maxEnemyCount;
                }
            }
            return false;
        }
        else
        {
            // With no live enemies, the group gap is drained first, about two seconds of false
            // returns when groundTimeTotal is 2. After that the stop ends if nothing is pending;
            // otherwise spawning resumes.
            if (groundTimeCurr >= 0)
            {
                groundTimeCurr -= Time.deltaTime;
                return false;
            }
            else if (enemyCtrlList.Count == 0 && DefendEnemyObstacleOver() && DefendShakeTriggerOver())
            {
                EndStop(0f);
                return false;
            }
            else
                return true;
        }
    }

    bool DefendEnemyObstacleOver()
    {
        if (defendObstacleList.Count == 0)
            return true;
        // Reaching the last entry's appearTime is treated as every entry having started.
        if (curTime >= defendObstacleList[defendObstacleList.Count - 1].appearTime)
        {
            return true;
        }
        return false;
    }

    bool DefendShakeTriggerOver()
    {
        if (shakeCameraTriggerList.Count == 0)
            return true;
        if (curTime >= shakeCameraTriggerList[shakeCameraTriggerList.Count - 1].appearTime)
        {
            return true;
        }
        return false;
    }

    protected override void RemoveEnemyEvt(EnemyBase enemy)
    {
        // Dropping the enemy from the live list frees a slot for CheckNextEnemy.
        enemyList.Remove(enemy);
        base.RemoveEnemyEvt(enemy);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Live enemies tracked before are forgotten when the stop is enabled again.
        enemyList.Clear();
    }

    public override void Clear()
    {
        base.Clear();
        NextCamera(999);
    }

    public override void KillCurEnemys()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // Each enemy is hurt by its full hp, and i is stepped back every time, so the loop
            // keeps working on index 0 as enemies leave enemyList.
            enemyList[i].EnemyHurt(enemyList[i].enemyLogic.hp, true);
            i--;
        }
    }

    public override void HurtCurEnemys(int damage)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // Hurting may remove the enemy from enemyList through its removal callback; comparing
            // counts steps i back only when that happened, so no enemy is skipped.
            preCount = enemyList.Count;
            enemyList[i].EnemyHurt(damage, true);
            if (preCount != enemyList.Count)
                i--;
        }
    }
}
