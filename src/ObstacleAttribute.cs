/*
 * Abstract obstacle base whose hooks are all empty virtuals, so subclasses may override any
 * subset.
 */
using UnityEngine;
public abstract class ObstacleAttribute
{
    public Transform Self;
    public virtual void Init(Transform tr)
    {

    }
    public virtual void Logic()
    {

    }
    public virtual void OnBecameVisible()
    {

    }
    public virtual void DrawGizmos()
    {
        
    }

}
