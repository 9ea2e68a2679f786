/*
 * Pulls nearby enemies toward this object for a timed window. After DelayAttractTime seconds,
 * Update marks each in-range enemy that allows it as adsorbed toward this transform, and once
 * AttractEndTime passes it releases all of them. attractEnemyList tracks who is held, so each
 * enemy is attached once and released once. OnDisable releases them too if the object is turned
 * off early. Start fills the damage points from the skill config.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class BlackAttractSkill : MonoBehaviour
{
	public int skillIndex;
	public float DelayAttractTime;
	public float AttractEndTime;
    public List<AnimaPoint> DamagePoints;
    private List<AnimaPoint> damagePoints = new List<AnimaPoint>();
	private float attractTime;
	private bool beStopAttract;

	public float attractDistance;
	string animaName;

	private List<Enemy> attractEnemyList = new List<Enemy>();
	void Start()
	{
		int skillId = (int)Player.Instance.skills[skillIndex].MidSkill.skillTypeId;
		int skillLevel = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[skillIndex].skillLevel;
		var damagePointString = ConfigData.Instance().skillDamageConfigData[skillId][skillLevel].damagePointAmount;
		// Each ';' segment i sets DamagePoints[i]; extra segments are ignored and segments without
		// a comma are skipped, so "1,10;2,20" sets the first two points. A string without ';' sets
		// only the first point.
		if (damagePointString.Contains(";"))
		{
			string[] values = damagePointString.Split(';');
			for (var i = 0; i < DamagePoints.Count; i++)
			{
				if (i < values.Length)
				{
					if (values[i].Contains(","))
					{
						string[] values1 = values[i].Split(',');
						DamagePoints[i].AttackArgument = float.Parse(values1[0], CultureInfo.InvariantCulture);
						DamagePoints[i].Value = float.Parse(values1[1], CultureInfo.InvariantCulture);
					}
				}
			}
		}
		else if (DamagePoints.Count >= 1 && damagePointString.Contains(","))
		{
			string[] values = damagePointString.Split(',');
			DamagePoints[0].AttackArgument = float.Parse(values[0], CultureInfo.InvariantCulture);
			DamagePoints[0].Value = float.Parse(values[1], CultureInfo.InvariantCulture);
		}
	}

	void OnEnable()
	{
		damagePoints.Clear();
        for (int i = 0; i < DamagePoints.Count; i++)
        {
            damagePoints.Add(DamagePoints[i]);
        }
        beStopAttract = false;
		attractTime = 0;
		attractEnemyList.Clear();
	}
	void OnDisable()
	{
		StopAttractEnemy();
	}

	void Update()
	{
		// With DelayAttractTime 0.5 and AttractEndTime 3, enemies are gathered from 0.5 s until
		// the first frame past 3 s, then released once.
		attractTime += Time.deltaTime;
		if (attractTime >= DelayAttractTime)
		{
			AttactEnemy();
			if (!beStopAttract && attractTime > AttractEndTime)
			{
				beStopAttract = true;
				StopAttractEnemy();
			}
		}
	}

	/// <summary>
	/// 吸引敌人
	/// </summary>
	private void AttactEnemy()
	{
		if (beStopAttract)
			return;
		for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
		{
			if (!attractEnemyList.Contains(LevelManger.Instance.LevelEnemys[i])
				&& LevelManger.Instance.LevelEnemys[i].GetIsCanBeAdsorption()
				&& isInAttractDistance(LevelManger.Instance.LevelEnemys[i]))
			{
				LevelManger.Instance.LevelEnemys[i].SetAdsorption(true, transform);
				attractEnemyList.Add(LevelManger.Instance.LevelEnemys[i]);
				DebugUtil.Info("小怪受到吸引力", true);
			}
		}
	}

	private void StopAttractEnemy()
	{
		//停止吸引
		for(int i = attractEnemyList.Count-1;i >=0 ;i--)
		{
			attractEnemyList[i].SetAdsorption(false, null);
			attractEnemyList.RemoveAt(i);
			DebugUtil.Info("小怪受到吸引力消失", true);
		}
		attractEnemyList.Clear();
	}


	private bool isInAttractDistance(Enemy enemy)
	{
		if (Vector3.Distance(enemy.curTransform.position, transform.position) <= attractDistance)
		{
			return true;
		}
		return false;
	}
}
