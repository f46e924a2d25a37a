/*
 * Routes events, keyed by non-negative integer IDs, to lists of callbacks, as a publish/subscribe
 * mediator kept on a Unity singleton component. Add puts a callback into the list for its ID and
 * reuses slots that earlier removals set to null. Remove nulls a slot at once, or queues the pair
 * while a Send is running so the list stays unchanged until that send finishes. Send only accepts
 * data objects made by GetEventData, which hands out objects from a fixed ring of 64 and resets
 * them to defaults. The typed Send and SendObject overloads each take one such object, fill one or
 * two fields and dispatch it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

///另类中介设计模式 订阅/发布 消息模式，中介指定【事件ID】分发事件
public class DortanorEvent : DortanorInstanceMono<DortanorEvent>
{
    //====================事件管理========================
    /// <summary>
    /// 一级标签：事件ID 
    /// 二级标签：多个不同实现相同接收接口的 接收者对象 会按事件ID分发给所对应的二级标签
    /// </summary>
    private List<List<Action<int , DortanorEventData>>> eventList = new List<List<Action<int , DortanorEventData>>>(32);

    //删除事件队列
    /// <summary> Dictionary中  double空行后 修改值出错 要先缓存下 之后再删掉</summary>
    private LinkedList<KeyValuePair<int , Action<int , DortanorEventData>>> deleteList = new LinkedList<KeyValuePair<int , Action<int , DortanorEventData>>>();
    
    //事件数据对象 pool
    private DortanorEventData[] poolList = new DortanorEventData[64];

    //初始化变量
    private const string defStr = "";
    private Vector3 defVec3 = Vector3.zero;
    private Quaternion defQuat = Quaternion.identity;

    //是否正在发送事件，此时不能删除事件
    private bool isSend = false;
    //pool当前使用下标
    private int poolInd = 0;


    //=========事件接口=========

    public void Add<T>(T eventType , Action<int , DortanorEventData> callback)
    {
        // Convert.ToInt32 lets an enum value or any other convertible value act as the key; an
        // enum member with value 5 selects eventList[5].
        int eventTypeInt = Convert.ToInt32(eventType);
        if (eventTypeInt < 0)
        {
            DortanorLog.Error("事件ID小于0出错" , eventTypeInt , callback);
            return;
        }

        if (callback == null)
        {
            DortanorLog.Error("事件接收为空" , eventTypeInt , callback);
            return;
        }

        //此时注册的时间ID 大于 已注册的事件
        if (eventList.Count <= eventTypeInt)
        {
            // Grows the outer list with null entries up to the new ID. With Count 3 and ID 5, an
            // array of 5 - 3 + 1 = 3 nulls is appended so that indices 3 to 5 exist. The per-ID
            // lists are created lazily just below.
            List<Action<int , DortanorEventData>>[] arrayAdd = new List<Action<int , DortanorEventData>>[eventTypeInt - eventList.Count + 1];
            eventList.AddRange(arrayAdd);
        }

        //取出之前事件ID 注册的接收对象列
        List<Action<int , DortanorEventData>> list = eventList[eventTypeInt];
        if (list == null)
        {
            list = new List<Action<int , DortanorEventData>>(4);
            eventList[eventTypeInt] = list;
        }

        // Removal leaves null holes rather than shrinking the list, so indices stay stable for a
        // Send loop; the first hole is filled here. Adding the same callback twice gives two
        // slots, and the callback is then invoked twice per send.
        bool isSame = false;
        //优先替换 被删除事件的空位
        for (int loop = 0; loop < list.Count; loop++)
        {
            if (list[loop] == null)
            {
                list[loop] = callback;
                isSame = true;
                break;
            }
        }

        //没有空位
        if (!isSame)
        {
            list.Add(callback);
        }
    }

    /// <summary>
    /// Drops every registration and every pending removal; the data pool is left as it is.
    /// </summary>
    public void RemoveAll()
    {

        eventList.Clear();
        deleteList.Clear();
        isSend = false;
    }

    //移除某一个单个事件
    public void Remove<T>(T eventType , Action<int , DortanorEventData> callback , bool now = false)
    {
        int eventTypeInt = Convert.ToInt32(eventType);

        if (eventTypeInt < 0)
        {
            DortanorLog.Error("事件ID小于0出错" , eventTypeInt , callback);
            return;
        }

        if (callback == null)
        {
            DortanorLog.Error("事件接收为空" , eventTypeInt , callback);
            return;
        }

        // An ID beyond anything registered, or one without a list yet, has nothing to remove and
        // returns without logging.
        if (eventTypeInt >= eventList.Count)
        {
            return;
        }

        List<Action<int , DortanorEventData>> list = eventList[eventTypeInt];
        if (list == null)
        {
            return;
        }

        //事件正在发布中，则延迟删除
        if (isSend && !now)
        {
            // Passing now = true skips this queue and nulls the slot at once, and the running Send
            // loop then skips that slot.
            deleteList.AddLast(new KeyValuePair<int , Action<int , DortanorEventData>>(eventTypeInt , callback));
            return;
        }

        for (int loop = 0; loop < list.Count; loop++)
        {
            // Only the first matching slot is cleared, so a callback added twice needs two Remove
            // calls. Delegate equality compares target and method, so a new delegate for the same
            // method on the same object matches.
            if (list[loop] != null && list[loop] == callback)
            {
                list[loop] = null;
                return;
            }
        }
    }

    //发送
    public void Send<T>(T eventType , DortanorEventData eventValue)
    {
        int eventTypeInt = Convert.ToInt32(eventType);
        if (eventTypeInt < 0)
        {
            DortanorLog.Error("事件ID小于0出错" , eventTypeInt);
            return;
        }

        // An ID with no list is logged as unregistered. An ID whose callbacks were all removed
        // still has a list of nulls, passes this check and calls nothing.
        if (eventTypeInt >= eventList.Count || eventList[eventTypeInt] == null)
        {
            DortanorLog.Error("事件ID未注册" , eventTypeInt);
            return;
        }

        // formPool is only set to true inside GetEventData, so data objects created elsewhere are
        // rejected here.
        if (!eventValue.formPool)
        {
            DortanorLog.Error("使用统一获取事件方式 DortanorDispatcher.GetEvent()" , eventTypeInt);
            return;
        }


        List<Action<int , DortanorEventData>> list = eventList[eventTypeInt];
        //发送事件中锁
        isSend = true;
        // The finally block releases the lock and runs queued removals even if a callback throws.
        try
        {
            //发送给一级标签 对应的二级标签
            for (int loop = 0; loop < list.Count; loop++)
            {
                //如果没执行接收对象的接口，则先跳过
                if (list[loop] != null)
                {
                    // Every callback gets the ID as an int and the same data object. A reference
                    // kept after the call sees that object reset and refilled once 64 later
                    // GetEventData calls have wrapped the ring.
                    list[loop](eventTypeInt , eventValue);
                }
            }
        }
        finally
        {
            //解锁
            isSend = false;

            //如果有之前需要删除的事件
            while (deleteList.Count > 0)
            {
                // Entries are taken from the tail, so removals run in the reverse of the order
                // they were requested. isSend is already false here, so Remove acts immediately
                // instead of queuing again.
                KeyValuePair<int , Action<int , DortanorEventData>> temp = deleteList.Last.Value;
                Remove(temp.Key , temp.Value , false);
                deleteList.RemoveLast();
            }
        }
    }

    //====打开场景要移除事件====

    protected override void OnDestroy()
    {
        // Clearing on destroy releases every registration, so callbacks bound to objects of the
        // old scene are not called later.
        RemoveAll();
        base.OnDestroy();
    }

    //==================事件数据管理================

    /// <summary> 获取事件数据对象 统一设置为默认值 </summary>
    public DortanorEventData GetEventData()
    {
        // Slots are allocated on first use and reused after that. The 65th call returns the same
        // object as the 1st, with its fields reset.
        DortanorEventData dataTemp = poolList[poolInd];
        if (dataTemp == null)
        {
            dataTemp = new DortanorEventData();
            dataTemp.formPool = true;
            poolList[poolInd] = dataTemp;
        }

        // Every field is reset so that values from the previous use of this slot do not carry into
        // the new event.
        dataTemp.bool_1 = false;
        dataTemp.bool_2 = false;

        dataTemp.int_1 = 0;
        dataTemp.int_2 = 0;

        dataTemp.float_1 = 0;
        dataTemp.float_2 = 0;

        dataTemp.string_1 = defStr;
        dataTemp.string_2 = defStr;

        dataTemp.vector3_1 = defVec3;
        dataTemp.vector3_2 = defVec3;

        dataTemp.quaternion_1 = defQuat;
        dataTemp.quaternion_2 = defQuat;

        dataTemp.object_1 = null;
        dataTemp.object_2 = null;

        // Wraps poolInd from 63 back to 0.
        poolInd += 1;
        if (poolInd >= poolList.Length)
        {
            poolInd = 0;
        }

        return dataTemp;
    }

    //==============发送事件快捷方式（如果传入同一个事件类型）此时事件获取方式对象有替换的情况则会丢失=============

    public void Send<T>(T eventType , bool bool_1)
    {
        // Each shortcut takes a freshly reset pooled object, so only the fields it sets differ
        // from the defaults.
        DortanorEventData evevtData = GetEventData();
        evevtData.bool_1 = bool_1;
        Send(eventType , evevtData);
    }

    public void Send<T>(T eventType , bool bool_1 , bool bool_2)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.bool_1 = bool_1;
        evevtData.bool_2 = bool_2;
        Send(eventType , evevtData);
    }



    public void Send<T>(T eventType , int int_1)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.int_1 = int_1;

        Send(eventType , evevtData);
    }

    public void Send<T>(T eventType , int int_1 , int int_2)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.int_1 = int_1;
        evevtData.int_2 = int_2;

        Send(eventType , evevtData);
    }


    public void Send<T>(T eventType , float float_1)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.float_1 = float_1;

        Send(eventType , evevtData);
    }

    public void Send<T>(T eventType , float float_1 , float float_2)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.float_1 = float_1;
        evevtData.float_2 = float_2;

        Send(eventType , evevtData);
    }



    public void Send<T>(T eventType , string string_1)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.string_1 = string_1;

        Send(eventType , evevtData);
    }

    public void Send<T>(T eventType , string string_1 , string string_2)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.string_1 = string_1;
        evevtData.string_2 = string_2;

        Send(eventType , evevtData);
    }


    public void Send<T>(T eventType , Vector3 vector3_1)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.vector3_1 = vector3_1;

        Send(eventType , evevtData);
    }

    public void Send<T>(T eventType , Vector3 vector3_1 , Vector3 vector3_2)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.vector3_1 = vector3_1;
        evevtData.vector3_2 = vector3_2;

        Send(eventType , evevtData);
    }



    public void Send<T>(T eventType , Quaternion quaternion_1)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.quaternion_1 = quaternion_1;

        Send(eventType , evevtData);
    }

    public void Send<T>(T eventType , Quaternion quaternion_1 , Quaternion quaternion_2)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.quaternion_1 = quaternion_1;
        evevtData.quaternion_2 = quaternion_2;

        Send(eventType , evevtData);
    }


    public void SendObject<T>(T eventType , object object_1)
    {
        DortanorEventData evevtData = GetEventData();
        // The object is stored by reference, so receivers see the caller's instance itself and any
        // later changes made to it.
        evevtData.object_1 = object_1;

        Send(eventType , evevtData);
    }

    public void SendObject<T>(T eventType , object object_1 , object object_2)
    {
        DortanorEventData evevtData = GetEventData();
        evevtData.object_1 = object_1;
        evevtData.object_2 = object_2;

        Send(eventType , evevtData);
    }

}
