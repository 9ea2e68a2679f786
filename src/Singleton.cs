/*
 * One lazily created T per type is exposed through mInstance; the base constructor logs when an
 * instance already exists, then runs the virtual Init hook.
 */
using UnityEngine;

/// <summary>
/// 泛型类单例基类
/// </summary>
/// <typeparam name="T">继承的类类型</typeparam>
public abstract class Singleton<T>
	where T : class, new()
{
    protected static T instance;

    public static T mInstance
    {
        get
        {
            if (null == instance)
            {
                instance = new T();
            }
            return instance;
        }
    }

    protected Singleton()
    {
        if (instance != null)
        {
            DebugUtil.Debug("This " + typeof(T).ToString() + " Singleton Instance is not null !!!", true);
        }

        // Init runs before the derived constructor's body.
        Init();
    }

    public virtual void Init() { }

}
