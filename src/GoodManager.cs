/*
 * Keeps every good in one dictionary keyed by item id, and routes lookup, removal and use through
 * that key. Init must run before any other member because it is the only place the dictionary is
 * created. The BaseGood overloads read mItemId and pass it to the int-key overloads.
 */
using System.Collections.Generic;
/// <summary>
/// 道具的管理器
/// </summary>
public class GoodManager : Singleton<GoodManager>
{
    /// <summary>
    /// 存放道具的字典，以道具的iItemId作为键
    /// </summary>
    public Dictionary<int, BaseGood> dicGoods;

    public override void Init ()
    {
        dicGoods = new Dictionary<int, BaseGood> ();
    }
    /// <summary>
    /// 根据道具Id获取道具对象
    /// 这是一个泛型方法，默认获取道具的基类
    /// </summary>
    /// <param name="itemId">道具的Id</param>
    public T Get<T> (int itemId) where T : BaseGood
    {
        // Returns null both when the id is missing and when the stored good is not a T, because of
        // the as cast. For example, Get<BaseGood>(10001) finds any good stored under that id,
        // while a narrower T can give null for a good that exists.
        if(dicGoods.ContainsKey(itemId))
        {
            return dicGoods[itemId] as T;
        }
            return null;
    }

    public void AddGood (BaseGood baseGood)
    {
        AddGood(baseGood.mItemId, baseGood);
    }

    public void AddGood(int key, BaseGood baseGood)
    {
        // A repeated key is ignored silently, so the first good added under an id stays and later
        // ones are dropped.
        if (!dicGoods.ContainsKey(key))
        {
            dicGoods.Add(key, baseGood);
        }
    }

    public void RemoveGood (BaseGood baseGood) {
        RemoveGood (baseGood.mItemId);
    }
    public void RemoveGood (int key) {
        // Removing an id that is not present does nothing.
        if(dicGoods.ContainsKey(key))
        {
            BaseGood good = dicGoods[key];
            good = null;
            dicGoods.Remove(key);
        }
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="key">道具的Id</param>
    /// <param name="count">使用数量</param>
    public void UseGood (int key, int count)
    {
        // count is passed to the good without any check; a missing id is only logged and never
        // throws.
        if(dicGoods.ContainsKey(key))
        {
            BaseGood good = dicGoods[key];
            good.UseGood (count);
        }
        else
        {
            DebugUtil.Debug("There is no the good ,key:"+key, true);
        }
    }

}
