/*
 * On each enable, hides every weapon object in both arrays, then shows the entry at the current
 * saved player's weapon index if that player is owned, otherwise the last entry of each array.
 */
using UnityEngine;

public class EquipWeapon : MonoBehaviour
{
    public GameObject[] gObjWeapon;
    public Transform[] Weapon2;
    void OnEnable()
    {

        for (int i = 0; i < gObjWeapon.Length; i++)
            gObjWeapon[i].SetActive(false);
        for (int i = 0; i < Weapon2.Length; i++)
        {
            Weapon2[i].gameObject.SetActive(false);
        }
        // The same index selects from both arrays, so the two arrays are kept in parallel; Weapon2
        // may be empty and is then skipped.
        int index = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI;

        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            gObjWeapon[index].SetActive(true);
            if (Weapon2.Length > 0 && Weapon2[index] != null)
            {
                Weapon2[index].gameObject.SetActive(true);
            }

        }
        else
        {
            gObjWeapon[gObjWeapon.Length - 1].SetActive(true);
            if (Weapon2.Length > 0 && Weapon2[Weapon2.Length - 1] != null)
            {
                Weapon2[Weapon2.Length - 1].gameObject.SetActive(true);
            }
        }
    }
}
