/*
 * A coin that is collected when the player comes within 0.5 units of it along z. After CoinExplode
 * tosses it with DOTween, it waits WaitForMoveTm seconds and then flies toward the player while
 * within AttractRadius on z. Coins deactivate on pickup, when 20 units away, or 5 seconds after
 * creatTm.
 */
using UnityEngine;
using DG.Tweening;

public class Coin : MonoBehaviour {

	public enum CoinEnum{
		GoldCoin,
		SilverCoin,
	}

	Transform ThisTF;
	public AudioClip coinAC;

	[System.NonSerialized]
	public bool IsCanCoinMove;
	public float AttractRadius = 1;
	public float ExplodeRadiusMin ;
	public float ExplodeRadiusMax ;
	public float ExplodeHighMin ;
	public float ExplodeHighMax ;
	public float WaitForMoveTm;
	/// <summary>
	/// Set every frame during the post-explosion wait; the 5-second lifetime counts from its last
	/// value.
	/// </summary>
	float creatTm;
	float tempWaitTm;
	public bool stayForMove;
	
	void Awake(){
		ThisTF = transform;
	}

	void OnEnable(){
		IsCanCoinMove = false;
		stayForMove = false;
		ThisTF.GetComponent<TrailRenderer>().enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if(Player.Instance == null){
			return;
		}
		CheckPlayerAdd();
		if(IsCanCoinMove && Mathf.Abs(Player.Instance.curTransform.position.z - ThisTF.position.z) <= AttractRadius){
			ThisTF.position = Vector3.MoveTowards(ThisTF.position,Player.Instance.curTransform.position + Player.Instance.characterControllerCenter,40*Time.deltaTime);
		}else{
			if(stayForMove){
				if(tempWaitTm >= WaitForMoveTm){
					IsCanCoinMove = true;
					stayForMove = false;
				}
				tempWaitTm += Time.deltaTime;
				creatTm = Time.time;
			}
		}

		if(Vector3.Distance(Player.Instance.curTransform.position,ThisTF.position) >= 20|| Time.time >= creatTm + 5){
			gameObject.SetActive(false);
			
		}
	}

	void CheckPlayerAdd(){
		// While the post-explosion wait runs, the coin cannot be collected.
		if(stayForMove){
			return;
		}
		if(Mathf.Abs(Player.Instance.curTransform.position.z - ThisTF.position.z) <= 0.5f){
			Player.Instance.SetAddCoin(1);
			if(coinAC != null){
				SoundManager.self.SetEffectAC(coinAC);
			}
			gameObject.SetActive(false);
		}
	}

	public void CoinExplode(){
		ThisTF.GetComponent<TrailRenderer>().enabled = true;
		//随机方向
		float random = Random.Range(0,100);
		float tempZ;
		float tempY;
		// Half the time the coin goes forward along z and otherwise backward, ending between
		// ExplodeRadiusMin and ExplodeRadiusMax away.
		if(random >= 50){
			tempZ = Random.Range(ThisTF.position.z + ExplodeRadiusMin,ThisTF.position.z + ExplodeRadiusMax);
			
		}else{
			tempZ = Random.Range(ThisTF.position.z - ExplodeRadiusMin,ThisTF.position.z - ExplodeRadiusMax);
		}
		stayForMove = true;
		tempWaitTm = 0;
		ThisTF.DOMoveZ(tempZ,0.5f);
		tempY = Random.Range(ExplodeHighMin,ExplodeHighMax);
		ThisTF.DOMoveY(ThisTF.position.y + tempY,0.5f);

	}


	//super伸缩磁铁时，设置金币的移动开关
	public void SetCoinMove(){
		// Ignored during the post-explosion wait, because that wait turns attraction on by itself
		// when it ends.
		if(stayForMove){
			return;
		}
		IsCanCoinMove = true;
	}
}
