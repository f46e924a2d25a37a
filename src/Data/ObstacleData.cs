/*
 * Holds the settings for one obstacle and can move them through a DataSerializer or copy them from
 * another instance. The settings are a road index, flight and jump switches, a ship index, camera
 * shake values, portal mid and end points with a time, a dialog string, a list of stand-attack
 * entries and a movie path. Serialize passes each field by ref under a string key, so the
 * serializer can both read and assign it. SetData copies another ObstacleData and builds new
 * StandAttackEnemyVO objects, so the two instances do not share list entries.
 */
using UnityEngine;
using Data;

namespace Data
{
    [System.Serializable]
    public class ObstacleData : IDataSerializable
    {
        /// <summary>
        /// 在GapState使用道具
        /// </summary>
        [DataSerializable] public int roadInd = 0;

        /// <summary>
        /// 禁止开飞机 飞机任务使用
        /// </summary>
        [DataSerializable] public bool driveDisable = true;

        /// <summary>
        /// 禁用跳跃
        /// </summary>
        [DataSerializable] public bool disableJump = false;

        /// <summary>
        /// 特殊飞行器ID
        /// </summary>
        [DataSerializable] public int shipInd = 0;
        /// <summary>
        /// 震动次数
        /// </summary>
        [DataSerializable]
        public float cameraSharkNum;
        /// <summary>
        /// 震动时间
        /// </summary>
        [DataSerializable]
        public float cameraSharkDuration;
        /// <summary>
        /// 传送门中点位置
        /// </summary>
        [DataSerializable]
        public Vector3 pathFlyCenter;
        /// <summary>
        /// 传送门终点位置
        /// </summary>
        [DataSerializable]
        public Vector3 pathFlyEnd;
        /// <summary>
        /// 传送门时间
        /// </summary>
        [DataSerializable]
        public float pathFlyTime;
        [DataSerializable]
        public string dialogStr;
        [DataSerializable]
        public StandAttackEnemyVO[] standAttackList;

        [DataSerializable] public string moviePath;


        /// <summary>
        /// Each key is the field name as a string. Renaming a field does not change its stored key
        /// unless the string here is changed as well.
        /// </summary>
        public void Serialize(DataSerializer dataSerializer)
        {
            dataSerializer.Serialize("roadInd", ref roadInd);
            dataSerializer.Serialize("driveDisable", ref driveDisable);
            dataSerializer.Serialize("disableJump", ref disableJump);
            dataSerializer.Serialize("shipInd", ref shipInd);
            dataSerializer.Serialize("cameraSharkNum", ref cameraSharkNum);
            dataSerializer.Serialize("cameraSharkDuration", ref cameraSharkDuration);
            dataSerializer.Serialize("pathFlyCenter", ref pathFlyCenter);
            dataSerializer.Serialize("pathFlyEnd", ref pathFlyEnd);
            dataSerializer.Serialize("pathFlyTime", ref pathFlyTime);
            dataSerializer.Serialize("dialogStr", ref dialogStr);
            // The array call takes a factory, DefaultDataSerializableFactory for
            // StandAttackEnemyVO, which gives the serializer a way to create the element objects.
            dataSerializer.Serialize<StandAttackEnemyVO>("standAttackList", ref standAttackList,DefaultDataSerializableFactory<StandAttackEnemyVO>.Instance);
            dataSerializer.Serialize("moviePath", ref moviePath);
        }

        /// <summary>
        /// Plain values, Vector3 structs and strings are assigned directly. Strings are immutable
        /// in C#, so sharing dialogStr and moviePath cannot let one copy change the other.
        /// </summary>
        public void SetData(ObstacleData other)
        {
            roadInd = other.roadInd;
            driveDisable = other.driveDisable;
            disableJump = other.disableJump;
            shipInd = other.shipInd;
            cameraSharkNum = other.cameraSharkNum;
            cameraSharkDuration = other.cameraSharkDuration;
            pathFlyCenter = other.pathFlyCenter;
            pathFlyEnd = other.pathFlyEnd;
            pathFlyTime = other.pathFlyTime;
            dialogStr = other.dialogStr;
            // A null source list is replaced with an empty array on the source object itself.
            // After this call other.standAttackList is never null, and this object gets an empty
            // list.
            if (other.standAttackList == null)
            {
                other.standAttackList = new StandAttackEnemyVO[0];
            }
            // Elements of a newly created array start as null, so every slot gets a new
            // StandAttackEnemyVO. For example, 3 source entries give 3 new objects, each filled by
            // SetData, and editing one copy leaves the other alone.
            standAttackList = new StandAttackEnemyVO[other.standAttackList.Length];
            for (int i = 0; i < other.standAttackList.Length; i++)
            {
                if (standAttackList[i] == null)
                {
                    standAttackList[i] = new StandAttackEnemyVO();
                }
                // Each source entry must be non-null, because SetData reads its fields.
                standAttackList[i].SetData(other.standAttackList[i]);
            }

            moviePath = other.moviePath;
        }
    }

    /// <summary>
    /// One stand-attack entry, made of a batch ID, a Y rotation angle, a stand time and the number
    /// of enemies on screen at once. The inspector labels name these, and the defaults are 1, 90,
    /// 20 and 2.
    /// </summary>
    [System.Serializable]
    public class StandAttackEnemyVO:IDataSerializable
    {
        [HowinInspectorLabel("批次ID")]
        [DataSerializable]
        public int standID = 1;
        [HowinInspectorLabel("旋转角度")]
        [DataSerializable]
        public float standYRot = 90;
        [HowinInspectorLabel("站立时间")]
        [DataSerializable]
        public float standDuration = 20;
        [HowinInspectorLabel("同屏怪数量")]
        [DataSerializable]
        public int standEnmeyCount = 2;
        
        /// <summary>
        /// The keys keep the field names exactly, including the spelling standEnmeyCount. Changing
        /// that spelling would change the key.
        /// </summary>
        public void Serialize(DataSerializer dataSerializer)
        {
            dataSerializer.Serialize("standID", ref standID);
            dataSerializer.Serialize("standYRot", ref standYRot);
            dataSerializer.Serialize("standDuration", ref standDuration);
            dataSerializer.Serialize("standEnmeyCount", ref standEnmeyCount);
        }
        /// <summary>
        /// Copies all four values from other, which must not be null.
        /// </summary>
        public void SetData(StandAttackEnemyVO other)
        {
            standID = other.standID;
            standYRot = other.standYRot;
            standDuration = other.standDuration;
            standEnmeyCount = other.standEnmeyCount;
        }
    }
}
