/*
 * Keeps a group of FlyShootEnemy units moving in step. When the number registered equals the count
 * from SetInit, Update polls every half second until all report isReachTarget. It then calls
 * SetMove(true) on each member, first right away and then on alternating timers. The object
 * destroys itself when the last member unregisters.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyManager : MonoBehaviour {

	public static FlyManager mInstance;
	private List<FlyShootEnemy> flyShootEnemies;
	private float curStayTargetTime;
	//此处记录的是FlyShootEnemy的个数
	private int enemyCount;
	private bool isSet;
	private bool isCanThink;
	private bool isAllReachTarget;
	private float thinkCD;
	private bool isCurUp;
	private float liftTime;
	private float stayTargetTime = 3f;
	private void Awake()
	{
		mInstance = this;
		flyShootEnemies = new List<FlyShootEnemy>();
		isCanThink = false;
		isAllReachTarget = false;
		thinkCD = 0.1f;
		isCurUp = false;
		// Overrides the field initializer; the real value comes from SetInit.
		stayTargetTime = 0f;
		curStayTargetTime = 0f;
		liftTime = 0f;
	}
	private void Update()
	{
		
		// Nothing runs until the expected number of members has registered.
		if(!isCanThink || flyShootEnemies.Count <= 0)return;	
		if(!isAllReachTarget)
		{			
			// The first poll comes after 0.1 s, later polls every 0.5 s.
			thinkCD -= Time.deltaTime;
			if(thinkCD <= 0f)
			{				
				thinkCD = 0.5f;
				isAllReachTarget = CheckReachTarget();
				if(isAllReachTarget)
				{                    
					NoticeAll();
					curStayTargetTime = 3f + liftTime;
					isCurUp = true;
				}				
			}	
		}
		else
		{
			curStayTargetTime -= Time.deltaTime;
			if(curStayTargetTime < 0f)
			{
				NoticeAll();
				// Waits alternate between 3 + liftTime and stayTargetTime + liftTime. Example:
				// stay 2 and lift 1 give 4 s, then 3, 4, 3 and so on.
				curStayTargetTime = isCurUp ? stayTargetTime + liftTime : 3f + liftTime;
				isCurUp = !isCurUp;
			}
		}
	}
	public void SetInit(int count,float stayTime,float liftTime)
	{
		if(isSet)return;
		isSet = true;
		enemyCount = count;
		stayTargetTime = stayTime;
		this.liftTime = liftTime;
	}
	public void Register(FlyShootEnemy flyShootEnemy)
	{
		if(!flyShootEnemies.Contains(flyShootEnemy))
		{
			flyShootEnemies.Add(flyShootEnemy);
			// Starts only when the count equals enemyCount exactly; Dead lowers enemyCount so a
			// group that lost a member can still start.
			if(!isCanThink && flyShootEnemies.Count == enemyCount)
			{
				isCanThink = true;
			}
		}
	}
	public void UnRegister(FlyShootEnemy flyShootEnemy)
	{
		if(flyShootEnemies.Contains(flyShootEnemy))
		{
			flyShootEnemies.Remove(flyShootEnemy);
		}
		if(flyShootEnemies.Count <= 0)
		{
			Destroy(this.gameObject);
		}
	}
	private bool CheckReachTarget()
	{
		bool result = true;
		for(int i = 0; i < flyShootEnemies.Count;i++)
		{
			if(!flyShootEnemies[i].isReachTarget)
			{
				result = false;
				break;
			}		
		}
		return result;
	}
	private void NoticeAll()
	{
		for(int i = 0; i < flyShootEnemies.Count;i++)
		{	
			flyShootEnemies[i].SetMove(true);			
		}
	}
	//敌人死亡,数量需要减1
	public void Dead()
	{
		enemyCount--;
	}
}
