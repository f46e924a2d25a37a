// Stand-in for UnityEngine.ScriptableObject (engine stand-in).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
