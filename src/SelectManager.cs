using UnityEngine;

/// <summary>
/// The 3D showroom behind the hero and pet selection screens: the hero models, the pet models,
/// the stage and the camera. It lives across scene loads; Version shows it only on those two
/// screens.
/// </summary>
public class SelectManager : MonoBehaviour
{
    public static SelectManager self;

    public UiPlayer[] uiPlayers;    //英雄模型，按英雄序号
    public GameObject[] pet;        //宠物模型，按宠物序号
    public Transform cameraTf;
    public GameObject tai;          //展示台
    public GameObject bg;

    /// <summary>
    /// Set by the pet screen while its upgrade view is open.
    /// </summary>
    [System.NonSerialized]
    public bool isUpdate;

    /// <summary>
    /// The screen to return to from the weapon, holy and skill screens: 1 heroes, 2 pets.
    /// </summary>
    [System.NonSerialized]
    public int nowPage;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Hero screen: the stage with the current hero walking in, no pet.
    /// </summary>
    public void StartAoteman()
    {
        ShowStage();
        ClosePet();
        ChangeRole(false);
        SetComeIn();
    }

    /// <summary>
    /// Pet screen: the stage with the current hero and pet, out of the upgrade view.
    /// </summary>
    public void StartPet()
    {
        isUpdate = false;
        ShowStage();
        ChangeRole(false);
        ShowPet();
    }

    private void ShowStage()
    {
        tai.SetActive(true);
        bg.SetActive(true);
        cameraTf.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows only the current hero; in the upgrade view it stands still.
    /// </summary>
    public void ChangeRole(bool isUpdate)
    {
        int cur = DataManager.Instance.curPlayerI;
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            uiPlayers[i].gameObject.SetActive(i == cur);
        }
        uiPlayers[cur].SetAnimParam(isUpdate ? UiPlayerState.OnlyIdle : UiPlayerState.Idle);
        UpdateWeapon();
    }

    public void SetComeIn()
    {
        uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.ComeIn);
    }

    public void CloseRole()
    {
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            uiPlayers[i].gameObject.SetActive(false);
        }
    }

    public void ShowPet()
    {
        for (int i = 0; i < pet.Length; i++)
        {
            pet[i].SetActive(i == DataManager.Instance.curPetI);
        }
    }

    public void ClosePet()
    {
        for (int i = 0; i < pet.Length; i++)
        {
            pet[i].SetActive(false);
        }
    }

    /// <summary>
    /// Leaves the showroom: pending switches stop and every model is hidden.
    /// </summary>
    public void Close()
    {
        StopAllCoroutines();
        CloseRole();
        ClosePet();
    }

    /// <summary>
    /// Each hero model holds its equipped weapon.
    /// </summary>
    public void UpdateWeapon()
    {
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            uiPlayers[i].SetWeapon(DataManager.Instance._savePlayers[i].weaponI);
        }
    }

    /// <summary>
    /// Moves the camera for the hero upgrade view (isUpdate) or back; the hero stands still in it.
    /// </summary>
    public void UpdateCamera(Vector3 position, bool isUpdate)
    {
        cameraTf.localPosition = position;
        uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(isUpdate ? UiPlayerState.OnlyIdle : UiPlayerState.Idle);
    }

    /// <summary>
    /// Moves the camera for the pet upgrade view (isUpdate) or back; out of it the hero shows again.
    /// </summary>
    public void PetUpdateCamera(Vector3 position, bool isUpdate)
    {
        cameraTf.localPosition = position;
        if (!isUpdate)
        {
            ChangeRole(false);
        }
    }

    /// <summary>
    /// The browsed pet changed (isNext: forward); the new one takes the stage.
    /// </summary>
    public void movePet(bool isNext, bool isMove)
    {
        ShowPet();
    }

    /// <summary>
    /// Back from the pet upgrade view: the current pet stands on the stage again.
    /// </summary>
    public void retunPet()
    {
        ShowPet();
    }

    public void PetClickAni()
    {
        Animator animator = pet[DataManager.Instance.curPetI].GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play("Show");
        }
    }
}
