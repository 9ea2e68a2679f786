/*
 * Holds one module per string key and hands modules out by key or by type. The typed overloads use
 * Type.ToString(), the namespace-qualified class name, as the key, so a type lookup finds a module
 * only when the same type was used to register it. Unregistering calls the module's Release before
 * removing it. Init must run before any other call because it creates the dictionary.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 模块管理器
/// </summary>
public class ModuleManager : Singleton<ModuleManager>
{
    /// <summary>
    /// 字典用于存储所有模块，Module的Key是以Type的FullName（包含命名空间的类名）
    /// </summary>
    private Dictionary<string, BaseModule> dicModules;

	public override void Init ()
	{
        dicModules = new Dictionary<string, BaseModule>();
	}

    /// <summary>
    /// 根据Key直接获取一个BaseModule对象
    /// </summary>
    /// <param name="key">想获取的模块的Key</param>
    public BaseModule Get(string key)
    {
        if (dicModules.ContainsKey(key))
        {
            return dicModules[key];
        }
        return null;
    }
    /// <summary>
    /// 获取一个BaseModule对象的泛型方法
    /// </summary>
    /// <typeparam name="T">需要获取的模块的类型</typeparam>
    public T Get<T>() where T : BaseModule
    {
        //获取Type类型的对象
        Type type = typeof(T);
        // Uses the static type T, while Register(module) keys by the runtime type; if Derived
        // extends Base, a Derived module is stored under Derived's name, so Get<Base>() returns
        // null for it.
        if (dicModules.ContainsKey(type.ToString()))
            return dicModules[type.ToString()] as T;
        return null;
    }
    /// <summary>
    /// 注册模块的方法
    /// </summary>
    /// <param name="module">需要注册的模块</param>
    public void Register(BaseModule module)
    {
        // GetType gives the object's runtime class, not the declared type of the argument, so the
        // key is that class's full name.
        Type type = module.GetType();
        Register(type.ToString(), module);
    }
    /// <summary>
    /// 注册模块的方法
    /// </summary>
    /// <param name="key">模块对应的Key</param>
    /// <param name="module">需要注册的模块</param>
    public void Register(string key, BaseModule module)
    {
        //字典中不包含此模块则添加此模块
        if (!dicModules.ContainsKey(key))
        {
            // A second registration under a taken key is dropped silently, and the rejected module
            // is not released.
            dicModules.Add(key, module);
        }
    }
    /// <summary>
    /// 反注册一个模块
    /// </summary>
    /// <param name="module">需要反注册的模块</param>
    public void UnRegister(BaseModule module)
    {
        Type type = module.GetType();
        UnRegister(type.ToString());
    }
    /// <summary>
    /// 反注册一个模块
    /// </summary>
    /// <param name="key">反注册模块对应的Key</param>
    public void UnRegister(string key)
    {
        //字典中包含此Key则释放他对应的模块，并从字典中移除
        if (dicModules.ContainsKey(key))
        {
            BaseModule module = dicModules[key];
            // Release runs while the module is still in the dictionary, so code inside Release can
            // still look it up by its key.
            module.Release();
            dicModules.Remove(key);
            module = null;
        }
    }
    /// <summary>
    /// 反注册所有模块
    /// </summary>
    public void UnRegisterAll()
    {
        // The keys are copied first because UnRegister removes entries, and removing from a
        // Dictionary while enumerating its Keys throws InvalidOperationException. The Clear after
        // the loop then drops anything still present, such as entries added during a Release call,
        // without releasing it.
        List<string> listKeys = new List<string>(dicModules.Keys);
        for (int i = 0; i < listKeys.Count; i++)
        {
            UnRegister(listKeys[i]);
        }
        //清除字典
        dicModules.Clear();
    }
}
