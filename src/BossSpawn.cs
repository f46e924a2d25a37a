/*
 * On enable, waits one second, asks the boss manager for boss ID and, if one comes back, moves it
 * to this spawner's pose and passes it bossData.
 */
using UnityEngine;
using System.Collections;

public class BossSpawn : MonoBehaviour 
{
    public int ID;
    public BossData bossData = new BossData();
    void OnEnable()
    {
        StartCoroutine("CreateBoss");
    }

    IEnumerator CreateBoss()
    {
        yield return new WaitForSeconds(1);
        var boss = GameControl.instance.bossManager.CreateBoss(ID);
        if (boss != null)
        {
            boss.transform.position = transform.position;
            boss.transform.rotation = transform.rotation; 
            boss.GetComponent<BossControl>().Init(bossData);
        }
    }
}
