/*
 * Keeps reusable instances of configured prefabs so callers can show and hide them instead of
 * creating and destroying them. Awake registers each Target by its prefab name and gives it a
 * container under this object. After a delay, Update fills each Target up to preSpawnNum, a few
 * instances per frame. SetSpawn looks the requested prefab up by name and asks that Target for an
 * inactive instance, falling back to plain Instantiate for unknown prefabs. SetRecycleOrDestroy
 * hides instances marked with PoolSign and destroys everything else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour {

	/// <summary>
	/// 自分のゲームオブジェクトのトランスフォーム。
	/// </summary>
	private Transform myTF;

	[SerializeField]
	private Target[] targets;
	/// <summary>
	/// One pooled prefab with the instances it owns, their container, and a cursor so each search
	/// resumes after the last instance handed out.
	/// </summary>
	[System.Serializable]
	private class Target {
		public GameObject Obj;
		public int preSpawnNum;
		/// <summary>
		/// 生成したゲームオブジェクトを保存しておく場所。
		/// </summary>
		internal Transform spawnParentTF;

		/// <summary>
		/// 生成したゲームオブジェクトを保存しておくリスト。
		/// </summary>
		internal List<GameObject> spawnObjs = new List<GameObject>();

		/// <summary>
		/// 今どのspawnObjsを調べている。
		/// </summary>
		private int curI;
		/// <summary>
		/// 始める調べるspawnObjs。
		/// </summary>
		private int startI;

		/// <summary>
		/// 生成したゲームオブジェクトを、生成した分だけ、新しくspawnObjsリストに保存する。
		/// </summary>
		public void SetAddObj (bool isRTF) {
			GameObject newSpawnObj = Instantiate (Obj);		// 同じGameObjectを生成する。
			newSpawnObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;		// 生成したGameObjectに印のコンポーネントを追加する。
			// Instantiate normally names the copy after the prefab plus (Clone), so the appended
			// list index tells instances apart.
			newSpawnObj.name += spawnObjs.Count.ToString ();	// そして、生成したオブジェクトの名前を変える。
			// In a RectTransform pool worldPositionStays is false, so the local layout values
			// survive the move into the container.
			newSpawnObj.transform.SetParent (spawnParentTF, !isRTF);	// 生成したGameObjectを格納し易くする。
			newSpawnObj.SetActive (false);	// そして、生成したGameObjectを非表示にする。
			spawnObjs.Add (newSpawnObj);	// 生成したGameObjectを、spawnObjsリストに保存しておく。
		}

		/// <summary>
		/// spawnObjsリストから欠損したオブジェクトの代わりに生成する。
		/// （※spawnObjsリストにnull値が検出された時の対応である。）
		/// </summary>
		private GameObject SetFixMissObj (int SpawnObjsI, bool isRTF) {
			// Same steps as SetAddObj, but the new instance fills the null slot in place, so other
			// indices and curI stay valid.
			GameObject newSpawnObj = Instantiate (Obj);		// 同じGameObjectを生成する。
			newSpawnObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;		// 生成したGameObjectに印のコンポーネントを追加する。
			newSpawnObj.name += SpawnObjsI.ToString ();	// そして、生成したオブジェクトの名前を変える。
			newSpawnObj.transform.SetParent (spawnParentTF, !isRTF);	// 生成したGameObjectを格納し易くする。
			newSpawnObj.SetActive (false);	// そして、生成したGameObjectを非表示にする。
			spawnObjs[SpawnObjsI] = newSpawnObj;	// 生成したGameObjectを、spawnObjsリストの中に欠損とされた場所に保存しておく。
			return spawnObjs[SpawnObjsI];
		}

		/// <summary>
		/// spawnObjsリストから、表示してないオブジェクトを探す。
		/// </summary>
		public GameObject SetSpawn (Vector3 position, Quaternion rotation, Transform parentTF, bool isRTF, bool isAutoShow) {
			Transform spawnTF = SetFindHideObj(isRTF).transform;		// 表示してないオブジェクトを探す。
			spawnTF.position = position;			// 指定通りに位置を変える。
			spawnTF.rotation = rotation;			// 指定通りに角度を変える。
			// A null parent sends the instance back to its own container.
			if (parentTF == null) {	// 指定通りに格納しておく場所を変える。
				if (spawnTF.parent != spawnParentTF) {
					spawnTF.SetParent (spawnParentTF, !isRTF);
				}
			} else {
				// With isRTF false the world pose set above is kept; with it true the local values
				// stay and the world pose follows the new parent.
				spawnTF.SetParent (parentTF, !isRTF);
			}
			// An instance left hidden still counts as free, so the next spawn from this Target can
			// hand it out again.
			if (isAutoShow) {		// 表示するかどうかを指定通りにする。
				spawnTF.gameObject.SetActive(true);
			}
			return spawnTF.gameObject;
		}

		/// <summary>
		/// spawnObjsリストから表示していないオブジェクトを探す。
		/// スマートな使い方で、探し始める場所を固定しない。また、探す途中にspawnObjsリストの長さが変わったら、と思った。
		/// 一回に探す時間は最大spawnObjs.Count回分で、全部表示する時では、spawnObjsリストに生成する観測effectやUIの数が増えれば増えるほど、
		/// 探す時間が唸ると想像できる。
		/// </summary>
		private GameObject SetFindHideObj (bool isRTF) {
			// Round-robin search: first from curI to the end, then from 0 up to where this call
			// began, so recently returned instances are checked last.
			startI = curI;			// 今spawnObjs内のインデックスを始める調べるspawnObjs内のインデックスとして保存する。
			// 始める調べるspawnObjs内のインデックスから
			while (curI < spawnObjs.Count) {
				// 始める調べるspawnObjs内のインデックスが指定しているオブジェクトはnull値でないなら、
				if (spawnObjs[curI] != null) {
					// そして、そのオブジェクトが非表示なら、
					if (!spawnObjs[curI].activeInHierarchy) {
						curI++;					// 今spawnObjs内のインデックスを増える。
						return spawnObjs[curI-1];	// そして今spawnObjs内のインデックス（増える前の値）が指定しているオブジェクトを返す。
					}
				} else {
					// そして、そのオブジェクトはnull値なら、
					curI++;					// 今spawnObjs内のインデックスを増える。
					// 欠損したオブジェクトの代わりにする。
					return SetFixMissObj(curI-1,isRTF);
				}
				curI++;	// 今spawnObjs内のインデックスを増える。
			}
			// Example: with three instances, curI at 2, slot 2 active and slot 0 hidden, the first
			// loop ends at 3, then this loop returns slot 0 and leaves curI at 1.
			curI = 0;				// 今spawnObjs内のインデックスを０として保存する。
			// ０から始める調べるspawnObjs内のインデックスはまでspawnObjsを調べる。
			while (curI < startI) {
				// 調べるspawnObjs内のインデックスがspawnObjs長さより大きいなら、
				if (curI >= spawnObjs.Count) {
					// SetHideAll can remove null slots and shrink the list, so startI may lie
					// beyond the end.
					break;		// すぐ終わる。
				}
				// そして、調べるspawnObjs内のインデックスが指定しているオブジェクトはnull値でないなら、
				if (spawnObjs[curI] != null) {
					// そして、そのオブジェクトが非表示なら、
					if (!spawnObjs[curI].activeInHierarchy) {
						curI++;					// 今spawnObjs内のインデックスを増える。
						return spawnObjs[curI-1];	// そして今spawnObjs内のインデックス（増える前の値）が指定しているオブジェクトを返す。
					}
				} else {
					// そして、そのオブジェクトはnull値なら、
					curI++;					// 今spawnObjs内のインデックスを増える。
					// 欠損したオブジェクトの代わりにする。
					return SetFixMissObj(curI-1,isRTF);
				}
				curI++;	// 今spawnObjs内のインデックスを増える。
			}
			SetAddObj(isRTF);	// spawnObjs リストにオブジェクトを生成して、spawnObjsリストに保存して、非表示。
			curI = 0;	// ０へ戻す。spawnObjs長さを増えるかもしれない。そういうことで、エラーを生じる対策。
			return spawnObjs[spawnObjs.Count-1];		// 一番後ろに増えたオブジェクトを返す。そして、あらかじめ非表示にしたから、呼ぶの関数に表示する。
		}

	}

	/// <summary>
	/// 今から生成するオブジェクトがRectTransformかどうか。
	/// そのゲームオブジェクトにRectTransformコンポーネントがあればRectTransform。
	/// </summary>
	private bool isRectTransform;

	/// <summary>
	/// このゲームオブジェクトがSceneを変更しても、存在し続けるかどうか。
	/// Poolはメモ領域の再利用を実現するために生まれたコンポーネント。
	/// だから、大破壊や大生成の処理を負荷を減らせばいいためにそうする。クラッシュしにくくもする。
	/// </summary>
	public bool isDontDestroyOnLoad;

	public float preSpawnDelaytime;
	/// <summary>
	/// 一回preSpawnNumWithFrameの数量で生成する。
	/// オブジェクトを生成しまくる行為は負荷領域であるため、
	/// 一気に負荷を沢山入れると一気にフレームを下げて、クラッシュさえする。
	/// だから、適切な量ずつ生成して、クラッシュを予防する。ポーズする子供たち。
	/// </summary>
	public int preSpawnNumWithFrame = 1;

	private int curPreSpawnNumWithFrame;
	/// <summary>
	/// Target that Update is filling; it is only read while isPreSpawn is true, which keeps it
	/// inside targets.
	/// </summary>
	private int curPreSpawnTargetsI;

	/// <summary>
	/// 生成するかどうか。
	/// </summary>
	private bool isPreSpawn;

	/// <summary>
	/// オブジェクトの名前と、Targetsのインデックス。
	/// </summary>
	private Dictionary<string, int> targetDic = new Dictionary<string, int>();

	// Awake()メソッドは、Startメソッドの一つ前に呼ばれる。
	void Awake () {
		// 初期化。
		myTF = transform;
		if (GetComponent<RectTransform>() != null) {			// そのゲームオブジェクトにRectTransformコンポーネントがあれば
			isRectTransform = true;			// RectTransformの生成である。
		}
		// targets配列の長さに従い、処理が続く。
		for (int index = 0; index < targets.Length; index++) {		// 扱われるオブジェクトの格納しておく場所、名前の登録を行う。
			// 名前をキーに、Targetsのインデックスを保存しておく、
			targetDic.Add (targets[index].Obj.name,index);		// 以降、オブジェクトを生成する際、距離Pool様に、生成名を確認しておく。
			// 指定の場所は、
			if (isRectTransform) {			// RectTransformの生成なら、
				// Each Target gets a container named after its prefab; targetDic.Add above throws
				// if two targets share a prefab name.
				targets[index].spawnParentTF = new GameObject(targets[index].Obj.name).AddComponent<RectTransform>().transform;	// RectTransformコンポーネント付きの入れ物を作成して、
			} else {		// 違うなら、
				targets[index].spawnParentTF = new GameObject(targets[index].Obj.name).transform;		// 空ゲームオブジェクトを作成して
			}
			targets[index].spawnParentTF.SetParent(myTF,!isRectTransform);		// オブジェクトを格納し易くする。
		}
	}

	// Start is called before the first frame update
	void Start() {
		if (isDontDestroyOnLoad) {
			DontDestroyOnLoad(gameObject);
		}
		StartCoroutine (StartPreSpawn (preSpawnDelaytime));

	}

	/// <summary>
	/// preSpawnDelaytimeの時間間隔でpreSpawnNumWithFrameの数量で生成を指示する。
	/// </summary>
	IEnumerator StartPreSpawn (float delayTime) {
		yield return new WaitForSeconds(delayTime);
		// With no targets, pre-spawning never starts.
		if (curPreSpawnTargetsI < targets.Length) {
			isPreSpawn = true;
		}
	}

	// Update is called once per frame
	void Update() {
		// 指示したら、
		if (isPreSpawn) {

			// preSpawnNumWithFrameの数量で生成する。
			curPreSpawnNumWithFrame = 0;
			// Example: preSpawnNumWithFrame 2 and preSpawnNum 3 make two instances in the first
			// frame, then one instance plus the move to the next Target in the second, because
			// advancing also uses a step. A value of 0 or less creates nothing while isPreSpawn
			// stays true.
			while (curPreSpawnNumWithFrame < preSpawnNumWithFrame) {
				// 生成の指示対象の生成必要量より少ないなら、
				if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum) {
					targets[curPreSpawnTargetsI].SetAddObj(isRectTransform);	// １つ増えする。
				} else {
					// そうではないなら、次の生成の指示対象へ、
					curPreSpawnTargetsI++;
					// 生成の指示対象は最後まで行ったら、かんりょーを示すため、生成を止める。
					if (curPreSpawnTargetsI >= targets.Length) {
						isPreSpawn = false;
						return;	// もう無駄な処理を避ける。この関数を出る。
					}
				}
				curPreSpawnNumWithFrame++;
			}

		}

	}

	/// <summary>
	/// オブジェクトを生成する。
	/// </summary>
	public GameObject SetSpawn (GameObject obj,Vector3 position,Quaternion rotation,Transform parentTF = null,bool isAutoShow = true) {
		// The lookup key is the prefab name registered in Awake; an instance renamed by SetAddObj
		// does not match it and goes through Instantiate.
		int targetI;
		// 今から生成するオブジェクトをPoolは扱うかどうか。
		if (targetDic.TryGetValue(obj.name, out targetI)) {
			// 扱うなら、隠しオブジェクトの中から探して返す。
			return targets[targetI].SetSpawn(position,rotation,parentTF,isRectTransform,isAutoShow);
		}

		// 指示通りに生成するオブジェクトをPoolは扱わないなら、Instantiateメソッドをする。
		GameObject spawnObj = Instantiate(obj, position, rotation);
		if (parentTF != null) {
			spawnObj.transform.SetParent(parentTF,!isRectTransform);
		}
		if (!isAutoShow) {
			spawnObj.SetActive(false);
		}
		return spawnObj;
	}

	/// <summary>
	/// 生成してた全てのものを非表示にする。
	/// </summary>
	public void SetHideAll () {
		for (int targetsI = 0; targetsI < targets.Length; targetsI++) {
			for (int spawnObjsI = 0; spawnObjsI < targets[targetsI].spawnObjs.Count; spawnObjsI++) {
				if (targets[targetsI].spawnObjs[spawnObjsI] != null) {
					if (targets[targetsI].spawnObjs[spawnObjsI].activeInHierarchy) {
						targets[targetsI].spawnObjs[spawnObjsI].SetActive (false);
					}
				} else {
					// Null slots are removed and the index steps back, so the item shifted into
					// this slot is still checked.
					targets[targetsI].spawnObjs.RemoveAt(spawnObjsI);
					spawnObjsI--;
				}
			}
		}
	}

	/// <summary>
	/// 生成した物なら、非表示にする。違うなら、破壊する。分かるように、Instantiateメソッドを使う形にして下さい。
	/// </summary>
	public static void SetRecycleOrDestroy (GameObject obj) {
		PoolSign poolSign = obj.GetComponent<PoolSign>();
		if (poolSign != null) {
			// Assigning parent keeps the world pose, so the instance is hidden wherever it was
			// placed.
			if (obj.transform.parent != poolSign.spawnParentTF) {
				obj.transform.parent = poolSign.spawnParentTF;
			}
			obj.SetActive (false);
		} else {
			Destroy (obj);
		}
	}

}
