/*
 * Holds a reference to an object, normally a Unity GameObject, and releases it on Dispose or
 * finalization. Whether disposal destroys the GameObject depends on the owned flag and on whether
 * Dispose was called explicitly. CreateGameObjectHandle builds a fresh named GameObject with owned
 * set to false.
 */
using System;

internal sealed class GameObjectHandle : IDisposable
{
    private object target;
    private bool owned;

    public GameObjectHandle()
    {
    }
    
    /// <summary>
    /// A target given without a flag is marked owned, so disposing this handle only drops the
    /// reference.
    /// </summary>
    public GameObjectHandle(object target) : this(target, true)
    {
    }
    
    public GameObjectHandle(object target, bool owned)
    {
        if (target == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582808282));
        }
        this.SetTarget(target);
        this.SetOwned(owned);
    }
    
    ~GameObjectHandle()
    {
        this.Dispose(false);
    }
    
    public object GetTarget()
    {
        return this.target;
    }
    
    private void SetTarget(object value)
    {
        this.target = value;
    }
    
    public UnityEngine.GameObject GetGameObject()
    {
        return (UnityEngine.GameObject) this.GetTarget();
    }
    
    public bool IsOwned()
    {
        return this.owned;
    }
    
    private void SetOwned(bool value)
    {
        this.owned = value;
    }
    
    public void Dispose()
    {
        this.Dispose(true);
    }
    
    /// <summary>
    /// Owned handles only clear the target. Otherwise Destroy runs only on an explicit Dispose with
    /// a GameObject target; the finalizer path passes false and just clears the reference.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (this.IsOwned())
        {
            this.SetTarget(null);
        }
        else
        {
            if (disposing && this.GetTarget() is UnityEngine.GameObject)
            {
                UnityEngine.Object.Destroy(this.GetGameObject());
            }
            this.SetTarget(null);
        }
    }
    
    public static GameObjectHandle CreateGameObjectHandle()
    {
        return new GameObjectHandle(new UnityEngine.GameObject(StringTable2.art(-582808267)), false);
    }
}
