using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// 实例
    /// </summary>
    private static T m_instance = null;
    /// <summary>
    /// 获取实例
    /// </summary>
    /// <value>The instance.</value>
    public static T Instance
    {
        get { return m_instance; }
    }
    /// <summary>
    /// 构造方法
    /// </summary>
    protected MonoSingleton()
    {

    }
    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected virtual void Awake()
    {
        // The last instance to wake overwrites the reference; Instance is null until some Awake
        // has run.
        m_instance = this as T;
    }
}
