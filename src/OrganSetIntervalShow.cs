using UnityEngine;


public class OrganSetIntervalShow : MonoBehaviour
{
	public Transform damageOrgan;

	//重上关开始，显示前停留的时间
	public float delayShowTm;
	//墙显示的时间
	public float continueShowTm;
	//墙显示前的间隔时间
	public float nextShowIntervalTm;

	private float tempContinueShowTm;

	private float tempNextShowIntervalTm;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		//一轮机关的持续时间，时间到了不显示机关持续时间物体，修改下一次机关出现的时间
		if (Time.time >= tempContinueShowTm && damageOrgan.gameObject.activeSelf)
		{
			damageOrgan.gameObject.SetActive(false);
			tempNextShowIntervalTm = Time.time + nextShowIntervalTm;
		}
		//一轮间隔时间完了，重开机关，设置持续时间
		if (Time.time >= tempNextShowIntervalTm && !damageOrgan.gameObject.activeSelf)
		{
			damageOrgan.gameObject.SetActive(true);
			tempContinueShowTm = Time.time + continueShowTm;
		}

	}
	private void Awake()
	{
		// Both held at MaxValue so neither branch toggles the object before delayShowTm;
		// the delayed call below then starts the cycle.
		tempNextShowIntervalTm = float.MaxValue;
		tempContinueShowTm = float.MaxValue;

		Tool.SetCoroutine(this, () => {
			damageOrgan.gameObject.SetActive(true);

			tempContinueShowTm = Time.time + continueShowTm;
		},delayShowTm);
	}
}
