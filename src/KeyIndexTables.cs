/*
 * Two static string-to-int lookup tables; both are null until assigned.
 */
using UnityEngine;

using System.Collections.Generic;

class KeyIndexTables
{
    
    internal static Dictionary<string, int> PrimaryIndex;
    internal static Dictionary<string, int> SecondaryIndex;
}
