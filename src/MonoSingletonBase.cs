using UnityEngine;

/// <summary>
/// A component that records itself as the static Instance when it awakes. Instance compares equal
/// to null once that object is destroyed; nothing is created on demand.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoSingletonBase<T>
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        Instance = (T)this;
    }
}
