using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 关卡场景管理: a root of every chapter scene. LevelManger calls GameStart once the scene has
/// loaded; it brings in the chosen hero and pet (from PlayerManager's prefabs, at
/// playerBitthPoint) and switches between the hero and the pet during the level.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public static SceneManager Instance;

    public Transform playerBitthPoint;
    // The level's left and right doors, the camera's limits.
    public Transform[] doorTFs;

    /// <summary>
    /// The Player in control now: the hero, or the pet while the pet is in use.
    /// </summary>
    [System.NonSerialized]
    public Player nowPlayer;
    /// <summary>
    /// Set when a hero/pet switch could not run (fatal skill or QTE); it is done when that ends.
    /// </summary>
    [System.NonSerialized]
    public bool isMustRecoverToPet;
    /// <summary>
    /// 试用X: hero 4 is on trial in this level, and OriOuBuLevel is its own level to give back.
    /// </summary>
    [System.NonSerialized]
    public bool isShiYongX;
    [System.NonSerialized]
    public ObscuredInt OriOuBuLevel;

    private Player rolePlayer;
    private Player petPlayer;

    void Awake()
    {
        Instance = this;
        LevelManger.Instance.doorTFs = doorTFs;
    }

    /// <summary>
    /// Starts the level (LevelManger has set GameRun): the hero comes in, GamePanel replaces the
    /// loading panel. A chapter whose intro cutscene is playing leaves this to the cutscene's end
    /// (CinemaGameStart), which does the same.
    /// </summary>
    public void GameStart()
    {
        OriOuBuLevel = DataManager.Instance._savePlayers[4].level;
        if (LevelManger.Instance.cinemaMgrPlaying != null)
        {
            return;
        }
        InitPlayer();
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
    }

    /// <summary>
    /// Brings in the chosen hero. In a vehicle chapter the hero comes when the vehicle has started
    /// (AnimatorVehicleStart).
    /// </summary>
    public void InitPlayer()
    {
        if (Vehicle.Instance == null)
        {
            InstatiateRole(DataManager.Instance.curPlayerI);
        }
    }

    /// <summary>
    /// Brings in hero roleI: the hero already standing in the scene, else a new one from
    /// PlayerManager at the birth point (its Awake makes it Player.Instance). The chosen pet
    /// follows when the player owns it. A second call does nothing.
    /// </summary>
    public void InstatiateRole(int roleI)
    {
        if (rolePlayer != null)
        {
            return;
        }
        rolePlayer = Player.Instance;
        if (rolePlayer == null)
        {
            rolePlayer = Instantiate(PlayerManager.Instance.rolePrefabs[roleI], playerBitthPoint.position, playerBitthPoint.rotation).GetComponent<Player>();
        }
        nowPlayer = rolePlayer;
        if (DataManager.Instance.curPetI >= 0 && DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            InstatiatePet();
        }
    }

    /// <summary>
    /// Creates the pet that follows the hero: the FollowPets entry of the current pet (pet 0 when
    /// none is chosen). It needs the hero to exist already.
    /// </summary>
    public void InstatiatePet()
    {
        if (Pet.Instance != null)
        {
            return;
        }
        int petI = DataManager.Instance.curPetI < 0 ? 0 : DataManager.Instance.curPetI;
        PlayerManager.FollowPet[] followPets = PlayerManager.Instance.FollowPets;
        for (int i = 0; i < followPets.Length; i++)
        {
            if (followPets[i].petId == petI)
            {
                Instantiate(followPets[i].followPet, Player.Instance.PetTF.position, Quaternion.identity);
                return;
            }
        }
    }

    /// <summary>
    /// Switches between the hero and the pet, which takes the hero's place. The one leaving is
    /// hidden and kept, so it comes back as it was. Returns false, and remembers the switch, while
    /// the one in control cannot change.
    /// </summary>
    public bool ChangePlayerOrPet()
    {
        Player fromPlayer = Player.Instance;
        if (!fromPlayer.isCanChangePlayer())
        {
            isMustRecoverToPet = true;
            return false;
        }
        isMustRecoverToPet = false;
        if (rolePlayer == null)
        {
            rolePlayer = fromPlayer;
        }
        fromPlayer.gameObject.SetActive(false);
        LevelManger.Instance.CurIsUsePet = !LevelManger.Instance.CurIsUsePet;
        if (LevelManger.Instance.CurIsUsePet)
        {
            if (petPlayer == null)
            {
                // Its Start reads CurIsUsePet, so it takes the pet's stats.
                petPlayer = Instantiate(PlayerManager.Instance.petPrefabs[DataManager.Instance.curPetI], fromPlayer.curTransform.position, fromPlayer.curTransform.rotation).GetComponent<Player>();
            }
            nowPlayer = petPlayer;
        }
        else
        {
            nowPlayer = rolePlayer;
        }
        nowPlayer.curTransform.position = fromPlayer.curTransform.position;
        nowPlayer.curTransform.rotation = fromPlayer.curTransform.rotation;
        nowPlayer.gameObject.SetActive(true);
        Player.Instance = nowPlayer;
        if (Pet.Instance != null)
        {
            Pet.Instance.SetBodyTFShow(!LevelManger.Instance.CurIsUsePet);
        }
        return true;
    }

    /// <summary>
    /// The fatal skill button: the player in control uses it.
    /// </summary>
    public void setFatalSkill()
    {
        Player.Instance.SetFatalSkill();
    }

    /// <summary>
    /// Hero roleI may be lent for a trial while the player does not own it.
    /// </summary>
    public bool GetIsCanTemUse(int roleI)
    {
        return !DataManager.Instance._savePlayers[roleI].isHave;
    }
}
