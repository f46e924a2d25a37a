/*
 * Parses two delimited strings into parallel lists of task data and reward data. Until init runs,
 * every list field is null. Each call replaces the lists with fresh ones built from taskStrs and
 * rewardStrs, and a list stays empty when its source string is null or empty.
 */
using System;
using System.Collections.Generic;

public class TaskCardsItem
{
    public int ID = 1;
    public string taskStrs = "";
    public string rewardStrs = "";

    public List<string> m_taskInfoList;
    public List<int> m_taskItemIDList;
    public List<int> m_taskNumberList;

    public List<int> m_rewardItemIDList;
    public List<int> m_rewardNumberList;

    public void init()
    {
        m_taskInfoList = new List<string>();
        m_taskItemIDList = new List<int>();
        m_taskNumberList = new List<int>();

        if(!string.IsNullOrEmpty(taskStrs))
        {
            // Entries split on '#' and fields on '_', so "a_5_3#b_7_1" gives info [a,b], item IDs
            // [5,7] and numbers [3,1].
            string[] tempTaskArr = taskStrs.Split('#'); 
            string[] contentArr = null;

            for(int i=0;i<tempTaskArr.Length;i++)
            {
                contentArr = tempTaskArr[i].Split('_');
                m_taskInfoList.Add(contentArr[0]);
                int currValue = 0;
                // A field that fails to parse is skipped and adds nothing to that list.
                if(int.TryParse(contentArr[1],out currValue))
                {
                    m_taskItemIDList.Add(currValue);
                }

                if(int.TryParse(contentArr[2],out currValue))
                {
                    m_taskNumberList.Add(currValue);
                }
            }
        }

        m_rewardItemIDList = new List<int>();
        m_rewardNumberList = new List<int>();

        if(!string.IsNullOrEmpty(rewardStrs))
        {
            // Reward entries hold only an item ID and a number, so "9_2#4_1" gives IDs [9,4] and
            // numbers [2,1].
            string[] tempTaskArr = rewardStrs.Split('#'); 
            string[] contentArr = null;

            for(int i=0;i<tempTaskArr.Length;i++)
            {
                contentArr = tempTaskArr[i].Split('_');
                
                int currValue = 0;
                if(int.TryParse(contentArr[0],out currValue))
                {
                    m_rewardItemIDList.Add(currValue);
                }

                if(int.TryParse(contentArr[1],out currValue))
                {
                    m_rewardNumberList.Add(currValue);
                }
            }
        }
    }
}
