/*
 * Draws a minimap. The player marker and one dot per tracked enemy are placed along a horizontal
 * bar by mapping world z between the StartPoint and EndPoint scene objects onto the span from
 * mapStart to mapEnd. Each frame UpdateMap counts the enemies of the shown kinds and grows or
 * hides a pool of dots loaded from Resources to match, then positions them. The component disables
 * itself when either scene point is missing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏地图控制
/// </summary>
public class GameMap : MonoBehaviour
{
	// 敌人的父节点
	public Transform posEnermy;

	public Transform posBoss;

	public RectTransform posATM;
	public RectTransform mapStart;
	public RectTransform mapEnd;

	//起点到终点的距离
	float mileage;

	private float mapLength;
	private GameObject startPoint;
	private GameObject endPoint;
	private float startZ;
	private float endZ;
	private int beforeEnermyCount = 0;
	private List<RectTransform> emList;
	private Vector3 tempAtmPos;
	private Vector3 tempEnemyPos;

	void Awake()
	{
		startPoint = GameObject.Find("StartPoint");
		endPoint = GameObject.Find("EndPoint");
		emList = new List<RectTransform>();
	}

	void OnEnable()
	{
		if ((startPoint == null) || (endPoint == null))
		{
			gameObject.SetActive(false);
			return;
		}
	}

	void Start()
	{
		posBoss.gameObject.SetActive(false);
		mileage = endPoint.transform.position.z - startPoint.transform.position.z;
		startZ = startPoint.transform.position.z;
		mapLength = mapEnd.anchoredPosition.x - mapStart.anchoredPosition.x;
	}

	void Update()
	{
		UpdateMap();
	}

	void UpdateMap()
	{
		if(Player.Instance)
		{
			var playerPos = Player.Instance.transform.position;

			float tempPlayerZ = playerPos.z;
			// The mapping is linear. With startZ 0, mileage 200, mapStart x -300 and mapLength
			// 600, a player at z 50 lands at -300 + 50/200*600 = -150.
			tempAtmPos.x = mapStart.anchoredPosition.x + (tempPlayerZ - startZ) / mileage * mapLength;
			tempAtmPos.y = posATM.anchoredPosition.y;
			posATM.anchoredPosition = tempAtmPos;
		}
		//更改敌人数量
		int count = 0;
		for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
		{
			// Counts normal enemies, flying shooters, and any enemy flagged elite or super-elite.
			if (LevelManger.Instance.LevelEnemys[i].roleBaseType != RoleBaseType.NormalEnemy && LevelManger.Instance.LevelEnemys[i].roleBaseType != RoleBaseType.FlyShoot 
                && !LevelManger.Instance.LevelEnemys[i].isElite && !LevelManger.Instance.LevelEnemys[i].isSuperElite)
			{
				continue;
			}
			count++;
		}
		if (count == beforeEnermyCount)
		{
			//敌人数量相等，不增加也不删除
		}
		else if (count - emList.Count > 0) //第一个值大于第二个值
        {
			//先显示集合中的所有的
			for (int i = 0; i < emList.Count; i++)
            {
				emList[i].gameObject.SetActive(true);
			}
			//比较集合中的数量和获得的数量，不足的部分从新生成UI
			while (count > emList.Count)
			{
				//填充
				var g = Instantiate(Resources.Load<GameObject>("UI/EnemyMap")).GetComponent<RectTransform>();
				g.transform.SetParent(posEnermy);
				g.transform.localScale = new Vector3(1f, 1f, 1f);
				g.transform.localPosition = g.transform.position;
				emList.Add(g);
			}
		}
		else//第二个值大于第一个值
		{
			// When the pool holds at least count dots, all are shown and then those from index
			// count onward are hidden again. The pool therefore never shrinks; surplus dots stay
			// hidden.
			for (int i = 0; i < emList.Count; i++)
			{
				emList[i].gameObject.SetActive(true);
			}
			//删除
			for (int i = count; i < emList.Count; i++)
			{
				emList.ToArray()[i].gameObject.SetActive(false);
			}
		}

		beforeEnermyCount = count;
		int enermyDotCount = 0;
		foreach (var item in LevelManger.Instance.LevelEnemys)
		{
			if (item.roleBaseType != RoleBaseType.NormalEnemy && item.roleBaseType != RoleBaseType.Boss && item.roleBaseType != RoleBaseType.FlyShoot
                && !item.isElite && !item.isSuperElite)
			{
				continue;
			}
			if (item.roleBaseType == RoleBaseType.Boss)
			{
			}
			else
			{
				tempEnemyPos.x = mapStart.anchoredPosition.x + (item.transform.position.z - startZ) / mileage * mapLength;
				tempEnemyPos.y = posATM.anchoredPosition.y;
				// Dots are handed out in list order, so dot n follows the nth enemy placed in this
				// pass rather than a fixed enemy.
				emList.ToArray()[enermyDotCount].anchoredPosition = tempEnemyPos;
				enermyDotCount++;
			}
		}
	}
}
