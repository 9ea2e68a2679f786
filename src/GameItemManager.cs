/*
 * Keeps per-role inventories in memory, keyed by ConstData.RoleNames. Each role has a pack of
 * goods and an equipment list. Init gives each role two default equipment items and an empty pack.
 * The other methods add, remove, sell, sort and upgrade. TakeoffEquitment puts an item into the
 * pack and then removes it from the equipment list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameItemManager : SingleMono<GameItemManager> {
	
	//每个角色的背包栏位置
	public Dictionary<string,List<BaseGood>> PackSacks = new Dictionary<string, List<BaseGood>> ();
	//每个角色的装备栏位置
	public Dictionary<string,List<Equiptment>> RoleEquiList = new Dictionary<string, List<Equiptment>>();

	void Awake(){
		Init ();
	}
	//初始化
	void Init(){ 
		// Defaults are built on every launch, since these lists are held only in memory. The
		// IsFirstRun pref is set to 1 at the end of the first launch.
		{ 
			//给装备栏添加角色默认装备
			for (int i = 0; i < ConstData.RoleNames.Length; i++) { 
				// The ContainsKey guard means a repeated role name keeps the first entry it got.
				if (!RoleEquiList.ContainsKey (ConstData.RoleNames [i])) {
					List<Equiptment> res1 = new List<Equiptment> ();
					//默认装备
					Equiptment tempEqui = null;
					// Default items get only a name; every other field keeps its default.
					tempEqui = new Equiptment ();
					tempEqui.name = ConstData.RoleNames [i] + "DefaultWeapon";
					res1.Add (tempEqui);

					tempEqui = new Equiptment ();
					tempEqui.name = ConstData.RoleNames [i] + "DefaultArmor";
					res1.Add (tempEqui);
					RoleEquiList.Add (ConstData.RoleNames [i], res1);
				} 
			} 
			//给背包赋值
			for (int i = 0; i < ConstData.RoleNames.Length; i++) {
				if (!PackSacks.ContainsKey (ConstData.RoleNames [i])) {
					List<BaseGood> res = new List<BaseGood> ();
					PackSacks.Add (ConstData.RoleNames [i], res);
				} 
			} 
			//记录为非第一次运行
			if (PlayerPrefs.GetInt ("IsFirstRun", 0) == 0) {
				PlayerPrefs.SetInt ("IsFirstRun", 1);
			}
		} 
	}
	/// <summary>
	//添加物品到背包，成功返回true，失败则返回false
	/// <summary>
	public bool AddGoodsToPacks(string  role,BaseGood goods){
		// getRoleEquipmentList returns the pack list, so this adds to PackSacks. It fails for an
		// unknown role or when the pack already holds MaxEquitmentCount items; with a cap of 20
		// and 20 items, it returns false.
		List<BaseGood> res = getRoleEquipmentList (role);
		if (res != null && res.Count<ConstData.MaxEquitmentCount) { 
			res.Add (goods);
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// 从背包获取指定角色的装备列表
	/// <summary>
	public List<BaseGood> getRoleEquipmentList(string roleId){ 
		if (PackSacks.ContainsKey (roleId)) { 
			return PackSacks [roleId];
		} else { 
			return null;
		}
	}
	/// <summary>
	/// 删除背包中的物品，成功返回true，失败返回false
	/// <summary>
	public bool RemoveGoodsInPack(string  role,BaseGood goods){
		List<BaseGood> res = getRoleEquipmentList (role);
		if (res != null) { 
			// List.Remove drops the first matching item and returns false if the item is absent.
			return res.Remove (goods);
		} else {
			return false;
		} 
	}
	//卸下装备
	public bool DropEquitment(string role,Equiptment equiotment){
		// Only sets the flag; the item stays in whatever list holds it, and the method returns
		// false.
		equiotment.isDrop=true;
		return false;
	}
	//卸下装备并放回背包
	public bool TakeoffEquitment(string role,Equiptment equiotment){
		// The pack add happens first, so a false result from the equipment step still leaves the
		// item in the pack.
		if(AddGoodsToPacks(role,equiotment)){
			if (RoleEquiList.ContainsKey (role)) { 
				equiotment.isDrop=false;
				return RoleEquiList[role].Remove(equiotment); 
			} else {
				return false;
			} 
		}else{
			return false;
		}	
	} 
	//计算背包物品总价
	public float ScalePackgoods(string role){
		float sum = 0;
		if (PackSacks.ContainsKey (role)) { 
			for (int i = 0; i < PackSacks[role].Count; i++) { 
				sum += PackSacks [role] [i].mPrice;
			} 
		} 
		// An unknown role or an empty pack yields 0.
		return sum;
	}
	//获取角色装备列表
	public List<Equiptment> GetRoleEquipmentList(string Role){
		if (RoleEquiList.ContainsKey (Role)) { 
			return RoleEquiList [Role];
		} else {
			return null;
		} 
	}
	//背包物品排序
	public void SortPack(string Role){
		if (PackSacks.ContainsKey (Role)) {
			// Sorts ascending by mPrice; List.Sort is not stable, so items with equal prices may
			// swap.
			PackSacks [Role].Sort (delegate(BaseGood a, BaseGood b) {  
				return a.mPrice.CompareTo(b.mPrice);
			});
		} 
	}
	//装备升级
	public bool EquimentUpgrade(Equiptment equiptment){ 
		// At mMaxLevel the item is left unchanged and false is returned.
		if (equiptment.mLevel < equiptment.mMaxLevel) {
			equiptment.UpdateLeve ();
			return true;
		} else {
			return false;
		} 
	}
	//销售
	public float SaleGoods(string Role,BaseGood item){ 
		// The price is returned only when the item was actually removed from this role's pack;
		// otherwise the sale yields 0.
		if (RemoveGoodsInPack (Role, item)) {
			return item.mPrice;
		} else {
			return 0;
		} 
	}
	public GoodType GetGoodtype(BaseGood baseGood){
		return baseGood.type;
	}
	//获取图片名字
	public string GetIconName(BaseGood good){ 
		return good.IconName;
	} 
}
