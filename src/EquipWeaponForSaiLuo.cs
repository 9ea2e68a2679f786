/*
 * On each enable, hides both renderer arrays and re-shows entry 0. It then shows the saved weapon
 * index when the current player is owned, or the last entry otherwise, switching entry 0's
 * renderer off whenever another entry is shown.
 */
using UnityEngine;

public class EquipWeaponForSaiLuo : MonoBehaviour
{
    public MeshRenderer[] weapon1;
    public MeshRenderer[] weapon2;

    public void OnEnable()
    {
        for (int i = 0; i < weapon1.Length; i++)
        {
            weapon1[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < weapon2.Length; i++)
        {
            weapon2[i].gameObject.SetActive(false);
        }
        int index = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI;
        // Entry 0 is activated before the ownership check, so its object stays active in every
        // case and only its renderer's enabled flag decides whether it is drawn.
        weapon1[0].gameObject.SetActive(true);
        if (weapon2.Length > 0 && weapon2[index] != null)
        {
            weapon2[0].gameObject.SetActive(true);
        }

        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {

            if (index != 0)
            {

                weapon1[0].enabled = false;
            }
            else
            {
                weapon1[0].enabled = true;
            }
            weapon1[index].gameObject.SetActive(true);
            if (weapon2.Length > 0 && weapon2[index] != null)
            {

                if (index != 0)
                {

                    weapon2[0].enabled = false;
                }
                else
                {
                    weapon2[0].enabled = true;
                }
                weapon2[index].gameObject.SetActive(true);
            }

        }
        else
        {
            // A player that is not owned gets the last entry, with entry 0's renderer hidden.
            weapon1[0].enabled = false;
            weapon1[weapon1.Length - 1].gameObject.SetActive(true);
            if (weapon2.Length > 0 && weapon2[weapon2.Length - 1] != null)
            {
                weapon2[0].enabled = false;
                weapon2[weapon2.Length - 1].gameObject.SetActive(true);
            }
        }
    }
}
