/*
 * Shows a countdown as an emptying image with a moving marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeReduce : MonoBehaviour {
	public Image TimeIma;
	public Transform objLight;
	
	void Start () {
	
	}
	
	void OnEnable () {
		transform.GetComponent<RectTransform>().anchoredPosition=new Vector3(0,80,0);
	}
	
    /// <summary>
    /// A ratio of 0 gives full fill with the light at 143.7; a ratio of 1 gives empty fill with the
    /// light at -88.
    /// </summary>
    public void showTimeNum(float tempTimeNum, float baseNum)
    {
        TimeIma.fillAmount = 1 - tempTimeNum / baseNum;
        Tool.SetLocalPositionX(objLight, 143.7f - tempTimeNum / baseNum * 231.7f);
    }
}
