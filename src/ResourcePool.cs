/*
 * Keeps a persistent pool of inactive instances for prefabs listed one per line in the PrefabName
 * text resource, and hands them out by prefab name. init reads the list, makes one holder object
 * per entry, and keys each entry by GetSubString of its path. Instances load from "Prefab/" plus
 * the entry path when first needed, either through pre-spawning spread over frames in Update or on
 * demand. An instance counts as free whenever it is inactive in the hierarchy, so deactivating it
 * returns it to the pool. Spawn reuses free instances through a rotating scan, rebuilds destroyed
 * slots, and grows the pool when every instance is in use.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//给obj生成的pos和rotation均为世界的，外部设置时候需要参考一下当前的父类
public class ResourcePool : MonoBehaviour
{
    private static ResourcePool _instance;
    private Transform ThisTF;
    [System.NonSerialized]
    public float PreSpawnDelaytime;
    private TargetClass[] _Targets;
    public bool IsDontDestroyOnLoad = true;
    bool IsRectTransform;
    private List<string> prefabNames;
    /// <summary>
    /// Looks for an existing ResourcePool in the scene first and creates a new object with one only
    /// if none is found.
    /// </summary>
    public static ResourcePool Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (ResourcePool)FindObjectOfType(typeof(ResourcePool));
                if (_instance == null)
                {
                    GameObject resourcePool = new GameObject();

                    _instance = resourcePool.AddComponent<ResourcePool>();
                    resourcePool.name = (typeof(ResourcePool)).ToString();
                }
            }
            return _instance;
        }
    }
    void Awake()
    {
        if (IsDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
        ThisTF = transform;
    }
    /// <summary>
    /// Must run before Spawn. Dictionary.Add throws on a duplicate key, so a second call, or two
    /// entries that yield the same key, would throw.
    /// </summary>
    public void init()
    {
        GetListFile();
        _Targets = new TargetClass[prefabNames.Count];
        for (int i = 0; i < _Targets.Length; i++)
        {
            _Targets[i] = new TargetClass();
            _Targets[i].ObjParentTF = new GameObject(prefabNames[i]).transform;
            _Targets[i].ObjParentTF.SetParent(ThisTF);
            TargetDic.Add(prefabNames[i].GetSubString("/"), i);
        }
    }
    void GetListFile()
    {
        prefabNames = new List<string>();
        // Every line becomes an entry, and its text is also the holder's name, which SetAddObj
        // later uses as the load path.
        TextAsset mapText = (TextAsset)Resources.Load("PrefabName");
        StringReader sr = new StringReader(mapText.text);
        string str = sr.ReadLine();
        while (str != null)
        {
            prefabNames.Add(str);
            str = sr.ReadLine();
        }
        sr.Close();
        sr.Dispose();
    }

    [System.NonSerialized]
    public int PreSpawnNumWithFrame = 1;
    private int CurPreSpawnNumWithFrame;
    private Dictionary<string, int> TargetDic = new Dictionary<string, int>();
    private int CurPreSpawnTargetsI;
    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        IsPreSpawn = true;
    }
    bool IsPreSpawn;
    private void Update()
    {
        // Each frame takes up to PreSpawnNumWithFrame steps, and moving on to the next target also
        // costs a step. With one step per frame, PreSpawnNum 2 and three targets, this takes nine
        // frames: two creations and one advance per target.
        if (IsPreSpawn)
        {
            //每帧生成的数量(总数=PreSpawnNumWithFrame*Targets.Length*Target[i].PreSpawnNum)
            CurPreSpawnNumWithFrame = 0;
            while (CurPreSpawnNumWithFrame < PreSpawnNumWithFrame)
            {
                if (_Targets[CurPreSpawnTargetsI].SpawnObjs.Count < _Targets[CurPreSpawnTargetsI].PreSpawnNum)
                {
                    _Targets[CurPreSpawnTargetsI].SetAddObj(IsRectTransform);
                }
                else
                {
                    CurPreSpawnTargetsI++;
                    if (CurPreSpawnTargetsI >= _Targets.Length)
                    {
                        IsPreSpawn = false;
                        return;
                    }
                }
                CurPreSpawnNumWithFrame++;
            }
        }
    }

    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        if (TargetDic.ContainsKey(obj.name))
        {
            return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, null,IsRectTransform);
        }
        else
        {
            // Names not in TargetDic are instantiated fresh and not tracked, so they are never
            // reused.
            return Instantiate(obj, pos, rot).transform;
        }

    }
    /// <summary>
    /// This overload has no fallback: a name missing from TargetDic throws KeyNotFoundException.
    /// </summary>
    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot, Transform parentTF)
    {
        return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, parentTF, IsRectTransform);
    }

    /// <summary>
    /// Deactivates every live pooled instance, which returns it to the pool, and drops destroyed
    /// entries; j-- rechecks the element that shifted into a removed slot.
    /// </summary>
    public void SetHideAll()
    {
        for (int i = 0; i < _Targets.Length; i++)
        {
            for (int j = 0; j < _Targets[i].SpawnObjs.Count; j++)
            {
                if (_Targets[i].SpawnObjs[j] != null)
                {
                    if (_Targets[i].SpawnObjs[j].activeInHierarchy)
                    {
                        _Targets[i].SpawnObjs[j].SetActive(false);
                    }
                }
                else
                {
                    _Targets[i].SpawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }


    /// <summary>
    /// Holds one prefab's instances; the holder's name is the resource path, and idle instances sit
    /// under the holder.
    /// </summary>
    [System.Serializable]
    public class TargetClass
    {
        private GameObject Obj;
        [System.NonSerialized]
        public Transform ObjParentTF;
        public int PreSpawnNum = 2;

        private GameObject TempObj;
        /// <summary>
        /// The scan cursor carries over between calls, so each search starts just after the slot
        /// handed out last, spreading reuse across instances.
        /// </summary>
        private int CurI;
        [System.NonSerialized]
        public List<GameObject> SpawnObjs = new List<GameObject>();
        private int StartI;
        public void SetAddObj(bool isRTF)
        {
            if (Obj == null)
            {
                Obj = Resources.Load("Prefab/" + ObjParentTF.name) as GameObject;
            }
            TempObj = Instantiate(Obj);
            TempObj.name = TempObj.name + SpawnObjs.Count;//测试用
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            SpawnObjs.Add(TempObj.gameObject);
            TempObj.SetActive(false);
        }
        /// <summary>
        /// Replaces a destroyed slot in place. Obj is already loaded because a slot only exists
        /// once SetAddObj has run. The new instance comes back inactive for GetSpawn to activate.
        /// </summary>
        Transform FixMissObj(int SpawnObjsI,bool isRTF)
        {
            TempObj = Instantiate(Obj);
            TempObj.name = TempObj.name + SpawnObjsI;//测试用
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            TempObj.SetActive(false);
            SpawnObjs[SpawnObjsI] = TempObj;
            return SpawnObjs[SpawnObjsI].transform;


        }

        public Transform GetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            Transform SpawnTF = GetHideTF(isRTF).transform;
            SpawnTF.position = pos;
            SpawnTF.rotation = rot;
            // A reused instance that was parented elsewhere moves back under the holder. Without
            // isRTF the world position just set is kept; with isRTF local values are kept instead,
            // so the world position can change.
            if (parentTF == null)
            {
                if (SpawnTF.transform.parent != this.ObjParentTF)
                {
                    SetParent(SpawnTF, this.ObjParentTF, isRTF);
                }
            }
            else
            {
                SetParent(SpawnTF, parentTF, isRTF);
            }
            SpawnTF.gameObject.SetActive(true);
            return SpawnTF;

        }
        void SetParent(Transform selfTF, Transform parentTF, bool isRTF)
        {
            if (isRTF)
            {
                selfTF.SetParent(parentTF, false);
            }
            else
            {
                selfTF.SetParent(parentTF);
            }
        }

        /// <summary>
        /// Scans from the cursor to the end, then from 0 up to where the scan began, and takes the
        /// first slot that is inactive or destroyed. For example, with three slots, the cursor at
        /// 2, slot 2 active and slot 0 inactive, it returns slot 0 and leaves the cursor at 1. If
        /// every slot is busy, it adds an instance and resets the cursor to 0.
        /// </summary>
        Transform GetHideTF(bool isRTF)
        {
            //找空闲obj
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeInHierarchy)
                    {
                        CurI++;
                        //直接返回原来的
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else
                {
                    //因为obj为空了，所以重新生成
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }

            //是最后的都才得到从前面找
            CurI = 0;
            while (CurI < StartI)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeInHierarchy)
                    {
                        CurI++;
                        //直接返回原来的
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else
                {
                    //因为obj为空了，所以重新生成
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            //都没有,生成新的
            SetAddObj(isRTF);
            CurI = 0;
            return SpawnObjs[SpawnObjs.Count - 1].transform;
        }

    }

   
}
