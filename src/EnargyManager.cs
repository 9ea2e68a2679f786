/*
 * Tracks stamina that refills by one point every REVECT_TIME seconds up to MAX_NUM. The count, the
 * refill start time and a countdown flag are saved in PlayerPrefs. Each frame, updateEnargyTime
 * turns the wall-clock time since the stored start into points and moves the start forward.
 * updateEnargy and AddEnargy change the count and begin a countdown when it falls below the cap.
 * The static members reach the instance through self, which is set in Start.
 */
using UnityEngine;
using System;

/// <summary>
/// 体力管理器
/// </summary>
public class EnargyManager : MonoBehaviour {
	public static EnargyManager self;

	//最大体力
	public int MAX_NUM;
	//自动恢复时间，s
	public int REVECT_TIME;

	//当前体力
	private int curEnargy;
	public int CurEnargy
	{
		get { return curEnargy; }
		set
		{
			// The Top panel is refreshed only on a real change, and only while that UI object
			// exists.
			if (curEnargy != value) {
				curEnargy = value;
				if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top) != null) {
					Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().showTopData();
				}
			}
		}
	}

	//相差s数
	[NonSerialized] 
	public int subTime;

	//开始时刻
	private string startEnargyTime;
	//是否在增加体力倒计时
	private bool beEnaryTime;


	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}


	void Start () {
		self = this;

		getEnargyData();
	}

	private void Update () {
		updateEnargyTime();
	}

	/// <summary>
	/// 更新体力秒数
	/// </summary>
	public void updateEnargyTime() 
	{
		if (CurEnargy >= MAX_NUM)
		{
			return;
		}

		//开始倒计时
		if (!beEnaryTime)
		{
			beEnaryTime = true;
			// The start time is stored as a string and parsed back every frame, so the countdown
			// carries over a restart.
			startEnargyTime = DateTime.Now.ToString();
			saveEnargyData();
		}

		//更新相差时间
		var end = DateTime.Now;
		var start = DateTime.Parse(startEnargyTime);

		var span = end - start;
		int temp = (int)span.TotalSeconds;
		int addEnargy = temp / REVECT_TIME;
		//大于0才进行操作
		if (addEnargy > 0)
		{
			CurEnargy += addEnargy;
			if (CurEnargy >= MAX_NUM)
			{
				CurEnargy = MAX_NUM;
				beEnaryTime = false;
			}
			else
			{
				// Only whole intervals are consumed. With REVECT_TIME 300 and 650 seconds elapsed,
				// 2 points are added and the start moves 600 seconds on, keeping the 50-second
				// remainder.
				start = start.AddSeconds(addEnargy * REVECT_TIME);
				startEnargyTime = start.ToString();
			}
			saveEnargyData();
		}

		// Continuing that example, subTime becomes 300 - (650 - 600) = 250 seconds until the next
		// point.
		subTime = REVECT_TIME - (temp - REVECT_TIME * addEnargy);
	}

	/// <summary>
	/// 得到剩余时间
	/// </summary>
	/// <returns></returns>
	public string getSubTime()
	{
		// Formats subTime as MM:SS, so 250 gives 04:10; minutes are never folded into hours.
		int overS = subTime % 60;
		int overM = subTime / 60;

		string timeStr = string.Empty;
		if (overM > 9)
		{
			timeStr = timeStr + overM;
		}
		else
		{
			timeStr = timeStr + "0" + overM;
		}

		timeStr = timeStr + ":";

		if (overS > 9)
		{
			timeStr = timeStr + overS;
		}
		else
		{
			timeStr = timeStr + "0" + overS;
		}
		return timeStr;
	}

	/// <summary>
	/// 更新体力
	/// </summary>
	/// <param name="num"></param>
	public bool updateEnargy(int num)
	{
		// Spending is refused when the cost is larger than the current stock, so spending never
		// pushes stamina negative.
		if (num < 0 && self.CurEnargy + num < 0) return false;
		self.CurEnargy += num;

		if (self.CurEnargy < self.MAX_NUM)
		{
			if (!self.beEnaryTime)
			{
				self.beEnaryTime = true;
				self.startEnargyTime = DateTime.Now.ToString();
			}
		}
		else
		{
			self.beEnaryTime = false;
			subTime = 0;
		}		
		saveEnargyData();
		return true;
	}

	/// <summary>
	/// 每日赠送的体力
	/// </summary>
	/// <param name="num"></param>
	public void AddEnargy(int num)
	{
		self.CurEnargy += num;

		if (self.CurEnargy < self.MAX_NUM)
		{
			if (!self.beEnaryTime)
			{
				self.beEnaryTime = true;
				self.startEnargyTime = DateTime.Now.ToString();
			}
		}
		else
		{
			// Gifted stamina may go above MAX_NUM here, but it is capped at 999.
			if(self.CurEnargy>= 999) { self.CurEnargy = 999; }
			self.beEnaryTime = false;
			subTime = 0;
		}

		saveEnargyData();
	}

	/// <summary>
	/// 保存体力数据
	/// </summary>
	public static void saveEnargyData()
	{
		PlayerPrefs.SetInt("curEnargy", self.CurEnargy);
		PlayerPrefs.SetString("startEnargyTime", self.startEnargyTime);
		PlayerPrefs.SetString("beEnaryTime", self.beEnaryTime ? "1" : "0");
	}

	/// <summary>
	/// 得到体力数据
	/// </summary>
	public static void getEnargyData()
	{
		if (PlayerPrefs.HasKey("curEnargy"))
		{
			self.CurEnargy = PlayerPrefs.GetInt("curEnargy");
			self.startEnargyTime = PlayerPrefs.GetString("startEnargyTime");
			self.beEnaryTime = PlayerPrefs.GetString("beEnaryTime").Equals("1") ? true : false       ;
		}
		else
		{
			self.CurEnargy = self.MAX_NUM;
			self.beEnaryTime = false;
			saveEnargyData();
		}
		
	}
}
