/*
 * One config row of level-based speech. init splits speaks on underscores into speaksList,
 * skipping parts that are not integers, and isOnce is true only for the exact string "Y".
 */
using System.Collections.Generic;
public class SpeakModelLevel
{
    public int ID = 0;
    public int level = 0;
    public string speaks = "";
    public string once = "N";
    public int hasGuid = 0;

    public List<int> speaksList;

    public int guidItem;
    public int guidToType;
    public string guidMessage;
    public void init()
    {
        speaksList = new List<int>();

        if (!string.IsNullOrEmpty(speaks))
        {
            string[] arr = speaks.Split('_');
            for (int i = 0; i < arr.Length; i++)
            {
                int result;
                // So "3_x_5" gives [3, 5].
                if (int.TryParse(arr[i], out result))
                {
                    speaksList.Add(result);
                }
            }
        }
    }

    public bool isOnce()
    {
        return once.Equals("Y");
    }
}
