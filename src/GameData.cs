/*
 * Holds one static player Transform, shared process-wide through GameData.playerTrans.
 */
using UnityEngine; 

public class GameData
{
    public static Transform playerTrans;
}
