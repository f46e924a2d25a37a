/*
 * Plain data holder pairing a message string with an item id.
 */
using UnityEngine;
public class PushNotice{
    public string message="";
    public int itemId = 31;
}
