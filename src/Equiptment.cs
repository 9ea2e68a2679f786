/*
 * An inventory good with an icon, name, stats, drop flag and drop position, plus a level that
 * UpdateLeve raises by one.
 */
using UnityEngine;

public class Equiptment: BaseGood {

	public Sprite icon;
	public string name;

	public bool isDrop=false;

	public int hp;
	public int mp;
	public int gg;

	public DropPosition dropPosition = DropPosition.NONE;

	public void RanddomProperty(){
	}
	//升级
	public void UpdateLeve(){
		// No cap here; EquimentUpgrade checks mMaxLevel before calling.
		mLevel += 1;
	}

}
