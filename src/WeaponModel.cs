/*
 * Caches one WeaponManger per prefab name. GetWeaponModel either switches to a cached weapon, or
 * loads the prefab from Resources/Prefab/Weapon, instantiates it at the prefab's position and
 * stores it. Either way the previous weapon is deactivated, the new one is activated,
 * levelManager.UpdateWeapon runs and the current weapon is returned.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
public class WeaponModel : SingtonTemplet<WeaponModel>
{
	public WeaponManger CurWeapon;
	public Dictionary<string, WeaponManger> WeaponDic = new Dictionary<string, WeaponManger>();
	public WeaponManger GetWeaponModel(string name)
	{
		if (WeaponDic.ContainsKey(name))
		{
			if (CurWeapon != WeaponDic[name])
			{
				CurWeapon.gameObject.SetActive(false);
				CurWeapon = WeaponDic[name];
				CurWeapon.gameObject.SetActive(true);
			}
			SingtonTemplet<LevelModel>.Instance.levelManager.UpdateWeapon();
			return CurWeapon;
		}

		if (CurWeapon != null) {
			CurWeapon.gameObject.SetActive(false);
		}
		Debug.Log("name="+name);
		GameObject tempObj = Resources.Load("Prefab/Weapon/" + name) as UnityEngine.GameObject;
		GameObject go = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(tempObj);
		go.transform.position = tempObj.transform.position;
		// Instantiate appends "(Clone)" to the name; resetting it keeps WeaponManger's Weapon5
		// check matching.
		go.name = tempObj.name;
		WeaponManger weaponManger = go.GetComponent<WeaponManger>();
		WeaponDic.Add(name, weaponManger);
		CurWeapon = WeaponDic[name];
		CurWeapon.gameObject.SetActive(true);
		SingtonTemplet<LevelModel>.Instance.levelManager.UpdateWeapon();
		return CurWeapon;
	}
}
