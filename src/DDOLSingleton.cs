/*
 * Gives each component type T one instance, added on first access to a shared object named
 * DDOLGameObject that persists across scene loads; quitting clears the cached reference.
 */
using UnityEngine;

/// <summary>
/// 全局持续性的Unity组件单例基类
/// </summary>
/// <typeparam name="T">继承的类类型</typeparam>
public abstract class DDOLSingleton<T> : MonoBehaviour 
	where T : DDOLSingleton<T>
{
    protected static T instance;

    public static T mInstance
    {
        get
        {
            if (null == instance)
            {
                // Several singleton types reuse one holder object, and only a newly created holder
                // is marked to persist.
                GameObject temp = GameObject.Find("DDOLGameObject");
                if (null == temp)
                {
                    temp = new GameObject("DDOLGameObject");
                    DontDestroyOnLoad(temp);
                }
                instance = temp.AddComponent<T>();
            }
            return instance;
        }
    }

    protected DDOLSingleton() { }

    void OnApplicationQuit()
    {
        // Clearing the reference means the next mInstance access adds a fresh component.
        instance = null;
    }

}
