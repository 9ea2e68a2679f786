/*
 * Shows one model at a time from the role, pet, weapon or holy arrays: it hides the arrays first,
 * then activates a single entry chosen by kind. Init(kind) takes the current player or pet from
 * DataManager, while Init(kind, index) uses the given index. Weapons are grouped three per player.
 */
using UnityEngine;

/// <summary>
/// 展示物品选择游戏对象
/// </summary>
public class DisplayItem : MonoBehaviour
{
    public GameObject[] role;
    public GameObject[] pet;
    public GameObject[] weapon;
    public GameObject[] holy;

    /// <summary>
    /// Kinds 1 and 2 show the current role or pet; any other kind leaves the role, pet and weapon
    /// arrays all hidden.
    /// </summary>
    public void Init(int kind)
    {
        AllTrue(role, false);
        AllTrue(pet, false);
        AllTrue(weapon, false);
        switch (kind)
        {
            case 1:
                DisplayRole();
                break;
            case 2:
                DisplayPet();
                break;
        }
    }

    public void Init(int kind, int index)
    {
        AllTrue(role, false);
        AllTrue(pet, false);
        AllTrue(weapon, false);
        AllTrue(holy, false);
        switch (kind)
        {
            case 1:
                DisplayRole(index);
                break;
            case 2:
                DisplayPet(index);
                break;
            case 3:
                DisplayWeapon(index);
                break;
            case 4:
                DisplayHoly(index);
                break;
        }
    }

    private void DisplayRole()
    {
        role[DataManager.Instance.curPlayerI].SetActive(true);
    }

    private void DisplayPet()
    {
        pet[DataManager.Instance.curPetI].SetActive(true);

    }

    private void DisplayRole(int index)
    {
        role[index].SetActive(true);
    }

    private void DisplayPet(int index)
    {
        pet[index].SetActive(true);
    }

    private void DisplayWeapon(int index)
    {
        // Weapons sit in rows of three per player, so with curPlayerI 2 and index 1 the entry
        // shown is weapon[7].
        weapon[DataManager.Instance.curPlayerI * 3 + index].SetActive(true);
    }

    private void DisplayHoly(int index)
    {
        holy[index].SetActive(true);
    }

    private void SetRoleIdle()
    {
        // Play is called only when animator layer 0 is not already in OnlyIdle, so an idle that is
        // already running is not restarted.
        if (!role[DataManager.Instance.curPlayerI].transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("OnlyIdle"))
        {
            role[DataManager.Instance.curPlayerI].transform.GetChild(0).GetComponent<Animator>().Play("OnlyIdle");
        }
    }

    private void SetPetIdle()
    {
        if (!pet[DataManager.Instance.curPetI].transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("OnlyIdle"))
        {
            pet[DataManager.Instance.curPetI].transform.GetChild(0).GetComponent<Animator>().Play("OnlyIdle");
        }
    }

    /// <summary>
    /// With isOneTrue true, every entry is hidden and then only obj[index] is shown; with false,
    /// the reverse happens.
    /// </summary>
    private void OnlyOne(GameObject[] obj, bool isOneTrue, int index)
    {
        foreach (var item in obj)
        {
            item.SetActive(!isOneTrue);
        }
        obj[index].SetActive(isOneTrue);
    }

    private void AllTrue(GameObject[] obj, bool isAllTrue)
    {
        foreach (var item in obj)
        {
            item.SetActive(isAllTrue);
        }
    }
}
