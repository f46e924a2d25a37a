/*
 * Static extension helpers for a Unity game cover several jobs: parsing separated strings into
 * arrays and back, using or granting inventory items through the ItemManager singleton, extending
 * trial time on roles, pets and riders, formatting second counts as clock strings, and a few UI
 * and camera conversions. Batch item use checks every count against stock first, and it deducts
 * only if no entry falls short, so either all listed items are consumed or none are. The
 * List<Item> overloads flatten into parallel id and count arrays and reuse the array versions. The
 * string time formatters parse a float, truncate it to whole seconds and hand off to the int
 * formatters.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
namespace ValbeVo.FF{
    public static class FFGameHelper
    {
        /// <summary>
        /// Splits on the separator and runs int.Parse on each piece, so "3,5,8" gives {3,5,8}. An
        /// empty piece, such as in "1,,2" or after a trailing comma, throws FormatException.
        /// </summary>
        public static int[] StringToInts(this string strings,char SpliteChar=','){
            string [] strs=strings.Split(SpliteChar);
            int[] nums=new int[strs.Length];
            for(int i=0;i<strs.Length;i++){
                nums[i]=int.Parse(strs[i]);
            }
            return nums;
        }

        /// <summary>
        /// Same as StringToInts but uses float.Parse, which reads the decimal mark from the current
        /// culture.
        /// </summary>
        public static float[] StringToFloats(this string strings,char SpliteChar=','){
            string [] strs=strings.Split(SpliteChar);
            float[] nums=new float[strs.Length];
            for(int i=0;i<strs.Length;i++){
                nums[i]=float.Parse(strs[i]);
            }
            return nums;
        }
        public static string[] StringToStrings(this string strings,char SpliteChar=','){
            return strings.Split(SpliteChar);
        }

        /// <summary>
        /// Reverses StringToInts, so {3,5,8} gives "3,5,8". Because nums[0] is read first, an empty
        /// array throws IndexOutOfRangeException.
        /// </summary>
        public static string intsToString(this int[] nums,char c=','){
            string strs=nums[0].ToString();
            for(int i=1;i<nums.Length;i++){
                strs=strs+c+nums[i].ToString();
            }
            return strs;
        }

        /// <summary>
        /// 批量使用道具。如果使用失败，返回的list中包含没有足够数量的itemId。扣除道具数量过程中，保证扣除的原子性
        /// </summary>
        /// <param name="items">道具id</param>
        /// <param name="counts">道具数量</param>
        public static List<int> UseItems(this ItemManager im,int[] items,int[] counts){
            //检查物品数量是否满足
            List<int> fails = new List<int>();
            // items and counts are parallel arrays read with the same index, so counts must be at
            // least as long as items.
            int iLen = items.Length;
            for(int i=0;i<iLen;i++){
                // Stock is read from ItemManager.instance, not from the im argument.
                if(counts[i]>ItemManager.instance.GetItem(items[i]).Count){
                    fails.Add(items[i]);
                }
            }

            //如果物品不满足，就啥也不做，直接返回
            if (fails.Count > 0) return fails;
            
            //扣除物品
            for(int i=0;i<iLen;i++){
                // Reached only when the check loop recorded no shortfall, so the list returned
                // after this loop is empty.
                ItemManager.instance.UseItem(items[i],counts[i]);
            }
            return fails;
        }

        /// <summary>
        /// 批量使用道具。如果使用失败，返回的list中包含没有足够数量的itemId。扣除道具数量过程中，保证扣除的原子性
        /// </summary>
        public static List<int> UseItems(this ItemManager im, List<Item> items)
        {
            // Copies itemId and Count into parallel arrays so the array overload performs the
            // check-then-deduct.
            int iLen = items.Count;
            int[] num = new int[iLen];
            int[] count = new int[iLen];
            for (int i = 0; i < iLen; i++)
            {
                num[i] = items[i].itemId;
                count[i] = items[i].Count;
            }

            return UseItems(im, num, count);
        }

        
        /// <summary>
        /// Grants each id its matching count with no stock check; counts must be at least as long
        /// as items.
        /// </summary>
        public static void AddItems(this ItemManager im,int[] items,int[] counts){
            int iLen=items.Length;
            for(int i=0;i<iLen;i++){
                ItemManager.instance.AddItem(items[i],counts[i]);
            }
        }

        public static void AddItems(this ItemManager im,List<Item> items){
            int iLen = items.Count;
            for(int i=0;i<iLen;i++){
                ItemManager.instance.AddItem(items[i].itemId,items[i].Count);
            }
        }

        /// <summary>
        /// 添加限时道具，一般是额外赠送的猛兽、坐骑、宠物等
        /// </summary>
        /// <param name="rew"></param>
        /// <param name="count"></param>
        public static void AddItemWithTimeLimitedRole(this ItemManager im, Item rew, int count =-1)
        {
            // rew supplies only the id and the default count; the tag that picks the branch comes
            // from the looked-up item.
            Item item = im.GetItem(rew.itemId);//这个方法要用上item的tag，所以需要查表后才能获取
            
            // -1 is the marker for using rew.Count, so any other value, including 0, overrides it.
            int num = count == -1 ? rew.Count : count;//数量默认取表的值。如果多个增量，再取数量
            switch (item.tag)
            {
                case "role":
                    // The hours are added to the later of the current limit and now. An expired
                    // limit with num 24 becomes now plus 24 hours, while a limit 5 hours ahead
                    // becomes now plus 29 hours.
                    System.DateTime currentLimitTime = RoleManager.instance.getRoleAttr(item.itemId).TryLimitTime;
                    if (currentLimitTime < System.DateTime.Now)//如果当前的限时时间比时间还小，就设为当前时间
                    {
                        currentLimitTime = System.DateTime.Now;
                    }
                    RoleManager.instance.getRoleAttr(item.itemId).TryLimitTime = currentLimitTime.AddHours(num);//不管怎么样，加上时间
                    break;
                case "pet":
                    System.DateTime currentLimitTimePet = PetManager.instance.GetPetAttribute(item.itemId).m_Config.TryLimitTime;
                    if (currentLimitTimePet < System.DateTime.Now)//如果当前的限时时间比时间还小，就设为当前时间
                    {
                        currentLimitTimePet = System.DateTime.Now;
                    }
                    PetManager.instance.GetPetAttribute(item.itemId).m_Config.TryLimitTime = currentLimitTimePet.AddHours(num);//不管怎么样，加上时间
                    break;
                case "rider":
                    System.DateTime currentLimitTimeRider = RiderManager.instance.getRider(item.itemId).TryLimitTime;
                    if (currentLimitTimeRider < System.DateTime.Now)//如果当前的限时时间比时间还小，就设为当前时间
                    {
                        currentLimitTimeRider = System.DateTime.Now;
                    }
                    RiderManager.instance.getRider(item.itemId).TryLimitTime = currentLimitTimeRider.AddHours(num);//不管怎么样，加上时间
                    break;
                default:
                    // Any tag other than role, pet or rider becomes an ordinary grant of num
                    // items.
                    ItemManager.instance.AddItem(item.itemId, num);
                    break;
                    
            }
        }

        public static string secStringToHourStr(this string s)
        {
            // The fraction is dropped, so "90.7" becomes 90 and prints as "00:01:30".
            int second =(int) float.Parse(s);
            return secIntToHourStr(second);
        }
        public static string secStringToMinuteStr(this string s)
        {
            int second = (int)float.Parse(s);
            return secIntToMinuteStr(second);
        }

        public static string secStringToDayStr(this string s)
        {
            int second = (int)float.Parse(s);
            return secIntToDayStr(second);
        }
        public static string secIntToMinuteStr(this int time)
        {
            // Minutes are not wrapped at 60, so 3725 gives "62:05".
            int minute = time / 60;
            int second = time % 60;

            return string.Format("{0:d2}:{1:d2}", minute, second);
        }
        public static string secIntToHourStr(this int time)
        {
            // 3725 splits into 1 hour, 2 minutes and 5 seconds, giving "01:02:05"; 100 or more
            // hours prints extra digits.
            int hour = time / 3600;
            int minute = (time % 3600) / 60;
            int second = time % 60;

            return string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
        }

        public static string secIntToDayStr(this int time)
        {
            // 90061 gives 1 day, 1 hour, 1 minute and 1 second, printed as "1天 01:01:01". Under
            // one day, the day part is left out.
            int day = time / 86400;
            int hour = (time % 86400) / 3600;
            int minute = ((time % 86400) % 3600) / 60;
            int second = ((time % 86400) % 3600) % 60;
            if (day == 0)
            {
                return string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
            }
            else
            {
                return string.Format("{0:d1}天 {1:d2}:{2:d2}:{3:d2}", day, hour, minute, second);
            }
        }
        public static void setOrder(this GameObject obj, int order){
            // Reuses an existing Canvas or adds one. overrideSorting lets this sortingOrder apply
            // in place of the parent canvas order.
            Canvas c=obj.GetComponent<Canvas>();
            if(c==null){
                c=obj.AddComponent<Canvas>();
            }
            c.overrideSorting=true;
            c.sortingOrder=order;
        }

        /// <summary>
        /// 显示‘xxx元宝’不足，开启没买过的专属猛兽角色的购买界面
        /// </summary>
        /// <param name="TipString"></param>
        /// <param name="callBack"></param>
        /// <param name="payId"></param>
        public static void ShowNeedBuyRoleDialogPanel(this UIManager uiManager,string TipString, CallBack_Void_B callBack, int payId)
        {
            // While GameHelper.isInPay is set, no dialog opens and callBack is not passed on.
            if (GameHelper.isInPay)
            {
                return;
            }
            // Removes the phrase "只需" from the tip before it is shown.
            string NeedBuyRoleString = TipString.Replace("只需", "");

            NeedToBuyRoleDialog.ShowDialog(NeedBuyRoleString, callBack, payId);
        }

        /// <summary>
        /// 世界坐标转换到相机UI坐标
        /// </summary>
        /// <param name="worldPos"></param>
        /// <param name="targetCanvasTrans"></param>
        public static Vector3 WorldToCameraUIPoint(Vector3 worldPos, RectTransform targetCanvasTrans)
        {
            // Viewport coordinates run from 0 to 1 with the center at 0.5, so the offset from
            // center is scaled by canvas size. For example, x 0.75 on a 1080-wide canvas gives 270
            // before the localScale.x factor, which scales all axes.
            worldPos = Camera.main.WorldToViewportPoint(worldPos);
            return new Vector3(targetCanvasTrans.sizeDelta.x * (worldPos.x - 0.5f), targetCanvasTrans.sizeDelta.y * (worldPos.y - 0.5f), 0) * targetCanvasTrans.localScale.x;
        }

        public static Vector3 WorldToCameraWorldPos(this Camera camera, Vector3 worldPos)
        {
            // Maps the point through the main camera viewport into the given camera world space at
            // the same screen position. The viewport z is the distance from the main camera, and z
            // is then forced to 0.
            Vector3 returnPos = camera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(worldPos));
            returnPos.z = 0;
            return returnPos;
        }
    }
}
