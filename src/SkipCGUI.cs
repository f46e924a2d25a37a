using UnityEngine;

/// <summary>
/// Button target for skipping the CG. It holds no state and forwards to BRAREDORInterface.
/// </summary>
public class SkipCGUI : MonoBehaviour
{

    public void SkipCG()
    {
        BRAREDORInterface.instance.mInf.overCg();
    }
}
