using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 对象池管理器
/// </summary>
public class ObjectPool 
{
    /// <summary>
    /// 对象池
    /// 利用字典
    /// </summary>
    private Dictionary<string, List<GameObject>> pool;
    /// <summary>
    /// 整个对象池的父对象
    /// </summary>
    private static GameObject poolParent;
    /// <summary>
    /// Created lazily. The "Pool" parent is recreated if it has been destroyed, for example by a
    /// scene load; the dictionary is then cleared, since its pooled children went with it.
    /// </summary>
    private static ObjectPool instance;

    private ObjectPool()
    {
        pool = new Dictionary<string, List<GameObject>>();
        RemovePoolInstance();
    }

    public static ObjectPool Instance
    {
        get
        {
            // 保证 字典存在
            if (instance == null)
                instance = new ObjectPool();
            // 保证 池父物体对象存在
            if (poolParent == null)
            {
                poolParent = new GameObject();
                poolParent.name = "Pool";
                instance.RemovePoolInstance();
            }
            return instance;
        }
    }
    /// <summary>
    /// 取出物体
    /// </summary>
    public  GameObject GetObj(string objName)
    { 
        // Returns null when no object with that name is pooled, so callers must create one.
        // Otherwise it takes the first entry and re-enables any collider.
        GameObject obj = null;
        if (pool.ContainsKey(objName))
        {
            if (pool[objName].Count > 0)
            {
                obj = pool[objName][0];
                obj.SetActive(true);
                pool[objName].Remove(obj);
                if (obj.GetComponent<Collider>() != null)
                    obj.GetComponent<Collider>().enabled = true;
                return obj;
            }
            else
                return null;
        }
        else
            return null;
    }

    /// <summary>
    /// 存入物体
    /// </summary>
    public  void RecycleObj(GameObject obj)
    {
        // Objects are keyed by GameObject name, so a clone named with "(Clone)" is pooled apart
        // from its prefab name.
        obj.SetActive(false);
        if (pool.ContainsKey(obj.name))
            pool[obj.name].Add(obj);
        else
            pool.Add(obj.name, new List<GameObject>() { obj });
        obj.transform.parent = poolParent.transform;
    }

    // 清空字典
    public void RemovePoolInstance()
    {
        pool.Clear();
    }
}
