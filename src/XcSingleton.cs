/*
 * Gives one lazily created instance of T per type through double-checked locking: the first read
 * of Instance builds it with T's parameterless constructor, and later reads return it.
 */
using System;
public class XcSingleton<T> where T : class, new()
{
    static object m_syncobj = new object();
    /// <summary>
    /// volatile makes the reference written inside the lock visible to threads that read it outside
    /// the lock.
    /// </summary>
    static volatile T m_instance = null;

    /// <summary>主体访问接口</summary>
    /// <value>the instance.</value>
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (m_syncobj)
                {
                    if (m_instance == null)
                    {
                        m_instance = Activator.CreateInstance<T>();
                    }
                }
            }
            return m_instance;
        }
    }
}
