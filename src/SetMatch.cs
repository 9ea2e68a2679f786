/*
 * Sets the CanvasScaler on this object to match width when the screen is narrower than the 960:540
 * design aspect, and height otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMatch : MonoBehaviour {
	public SetMatch() {
	}

	private void Start()
	{
		float stand_w = 960f;   //定义你UI设计时的使用的分辨率的宽  
		float ope_w = 540f;   //定义你UI设计时的使用的分辨率的高  
		float real_w = 0f;    //real_w为实际屏幕的分辨率的宽  
		float real_h = 0f;    //real_h为实际屏幕的分辨率的高  
		float math = 0f;    //math为实际屏幕的分辨率的宽和高的比值  
		real_w = Screen.width;  //这个是实际屏幕的宽和高  
		real_h = Screen.height;
		float ope_math = stand_w / ope_w;   //设计时的屏幕的宽/高的比值  
		float real_math = real_w / real_h;//实际的屏幕的宽/高的比值  
		// Example: 1024×768 gives 1.33 < 1.78, so math becomes about 1.33 and width is matched;
		// 2340×1080 gives 2.17, so math stays 0 and height is matched.
		if (real_math < ope_math)
		{
			math = ope_math / real_math;
		}
		CanvasScaler cs = transform.GetComponent<CanvasScaler>();
		if (math == 0)
		{
			cs.matchWidthOrHeight = 1;
		}
		else
		{
			cs.matchWidthOrHeight = 0;
		}
	}
}
