/*
 * Keeps the player's lasting progress (heroes and their weapons and skills, pets, relics, chapter
 * stars, reward boxes and many one-off flags) in one scene object, and copies it to and from
 * PlayerPrefs. Other code reaches it through the static Instance. Awake loads everything with
 * SetLoadData, may force a full unlock, writes it straight back with SetSaveData, then reads
 * server switches, subscribes to item-count events and resets the daily ad counters; Start then
 * parses gift rewards. Granting an item goes through AddGameItem or ChangeItemCount, which set
 * ownership fields and save again. The remaining members are index-to-ItemIdEnum lookups, a
 * combat-power formula, tutorial-finger helpers and rewarded-video wrappers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// Singleton-style component: Awake stores itself in Instance, and most methods read state through
/// Instance rather than this, so every caller sees the same data. A second DataManager in a scene
/// would replace the reference when its own Awake runs.
/// </summary>
public class DataManager : MonoBehaviour
{
    #region 保存数据模块
    /// <summary>
    /// Neither SetSaveData nor SetLoadData touches this counter, so its value lasts only for the
    /// current session.
    /// </summary>
    [System.NonSerialized]
    public ObscuredInt maxCombo;
    [System.NonSerialized]
    public ObscuredBool isPassStartCG;//是否已经播放过过场动画
    /// <summary>
    /// SetLoadData reads this key with a default of 1, so on a fresh install it starts as true
    /// until the game clears it; AllUnLock sets it to false.
    /// </summary>
    [System.NonSerialized]
    public ObscuredBool isNoDead;//是否是没有死亡过
    [System.NonSerialized]
    public ObscuredBool isBeBite;//是否被咬过
    [System.NonSerialized]
    public ObscuredBool isBeSwallow;//是否被吞过
    [System.NonSerialized]
    public ObscuredBool isSetFatal;//是否被设置过重伤
    [System.NonSerialized]
    public ObscuredBool isOrganTip;//是否主角或者boss有器官宝箱的提示过
    [System.NonSerialized]
    public ObscuredBool isNoHpChangePet;//是否没有恢复过伴宠的生命
    [System.NonSerialized]
    public ObscuredBool isOpenChapter4;//是否打开了第JJ章
    [System.NonSerialized]
    public ObscuredBool isBuyQuanJueSeLiBao;//是否购买了全角色礼包
    [System.NonSerialized]
    public ObscuredBool isTryUseBalailu;//是否体验过百辣鸡
    /// <summary>
    /// Unlike its neighbours this field has no NonSerialized attribute, so the Inspector can hold a
    /// value for it, but SetLoadData overwrites that value in Awake from the "isBuyOnePercent" key.
    /// </summary>
    public ObscuredBool isBuyOnePercent;//是否购买过1元礼包   已经废弃
    /// <summary>
    /// Assigned in Awake before any loading, because AllUnLock, SetSaveData and ChangeItemCount all
    /// go through Instance instead of this.
    /// </summary>
    [System.NonSerialized]
    public static DataManager Instance;
    /// <summary>
    /// SetLoadData uses -1 when no key is stored yet; AllUnLock sets it to ChapterMaxNum - 1, which
    /// is 29 with the default of 30 chapters.
    /// </summary>
    [System.NonSerialized]
    public ObscuredInt savePassChapterI;//保存通关的关卡 -1 代表没打过 新需求没有
    [System.NonSerialized]
    public bool isTeachLevelUp;//是否已经手动提示了球球升级
    /// <summary>
    /// Five hero slots, indexed the same way as GetPlayerItemId, GetWeaponItemId and fighterPower.
    /// Awake creates the five objects before loading, and SetLoadData fills their weapon and skill
    /// arrays.
    /// </summary>
    [System.NonSerialized]
    public SavePlayer[] _savePlayers = new SavePlayer[5];
    /// <summary>
    /// Four pet slots. The array starts with null elements; SetLoadData creates each PetProperty on
    /// first load, so reading these before Awake has run would hit null.
    /// </summary>
    [System.NonSerialized]
    public PetProperty[] _savePets = new PetProperty[4];
    /// <summary>
    /// Five relic slots, created lazily by SetLoadData in the same way as the pets.
    /// </summary>
    [System.NonSerialized]
    public HallowProperty[] _saveHallows = new HallowProperty[5];
    /// <summary>
    /// Sets the length of chapterStars in Awake, and so how many "chapter{i}Stars" keys are read
    /// and written. chapterReviveVideoCnt has its own fixed length of 30 and does not follow this
    /// value.
    /// </summary>
    public int ChapterMaxNum = 30;//关卡总数
    [System.NonSerialized]
    public int[] chapterStars;//关卡星星数
    [System.NonSerialized]
    public bool isFirstHurt = true;
    [System.NonSerialized]
    public bool isFirstQte = true;
    [System.NonSerialized]
    public bool isFirstPetSkill = true;
    [System.NonSerialized]
    public bool isFirstChangePet = true;
    /// <summary>
    /// One flag per hero, saved under the keys "isPlaySkill20" through "isPlaySkill24".
    /// </summary>
    [System.NonSerialized]
    public bool[] isPlaySkill2 = new bool[5];
    public int curPlayerI;//当前使用的玩家 0,1,2,3,4
    /// <summary>
    /// -1 means no pet is selected. Awake picks pet 0 when it is owned, and SetSaveData may choose
    /// one through LevelManger when this is still negative and any pet is owned.
    /// </summary>
    public int curPetI = -1;//当前使用的宠物
    /// <summary>
    /// 当前选择的具体关卡
    /// </summary>
    public int selectChapterI = -1;//当前打的关卡
    public int selectPlanetI;//当前打的关卡,所属章节
    public int curSelectPlane;//当前选择的章节
    public GameObject xueHun;
    public GameObject BiontHpObj;
    public GameObject CoinObj;
    public GameObject timeReduceObj;
    [System.NonSerialized]
    public bool hadPassChapter;
    public PanelShowTips panelShowTips;
    public Pool UIPool;
    public GameObject getHurtPrefab;
    public GameObject damagePrefab;
    public GameObject critPrefab;
    public GameObject TipsPrefab;
    public GameObject HpAddPrefab;
    public GameObject upTips;
    public Color hurtColor;
    public Color normalColor;
    [System.NonSerialized]
    public bool isCanSetPetTip;
    [System.NonSerialized]
    public int controlKind;
    [System.NonSerialized]
    public int curReviveNum;
    [System.NonSerialized]
    public float gameStartTm;
    [System.NonSerialized]
    public float passGameUseTime;
    [System.NonSerialized]
    public int coinsGetInGame;
    public int lastSelectRole;
    public int lastSelectPet;
    /// <summary>
    /// Awake allocates six entries before SetLoadData reads "receive0Box" through "receive5Box".
    /// </summary>
    [System.NonSerialized]
    public bool[] receiveBox;
    [System.NonSerialized]
    public bool isVipby;
    [System.NonSerialized]
    public bool isVipzz;
    [System.NonSerialized]
    public bool hasCharge;
    /// <summary>
    /// Serialized for the Inspector, but SetLoadData overwrites it from PlayerPrefs during Awake.
    /// </summary>
    public bool isAllPetBuy;
    public RoleSkillSprite[] playerSkillSprite;
    public RoleSkillSprite[] petSkillSprite;

    /// <summary>
    /// Read live from the payment SDK on every access. InitServerData checks it last, so a special
    /// user always ends up with ShowBtUI off, whatever the server sent.
    /// </summary>
    public bool IsSpecialUser
    {
        get { return LPayment.Instance.paySDK.IsSpecialUser; }
    }
    #endregion

    public PetConditionUnlock GetPetConditionUnlock(int id)
    {
        return null;
    }
    /// <summary>
    /// The order of steps matters: arrays are allocated before SetLoadData iterates them, Instance
    /// is set before methods that use it, and the forced unlock happens between loading and saving
    /// so that the unlocked state is written straight back to PlayerPrefs.
    /// </summary>
    private void Awake()
    {
        // Must exist before SetLoadData, whose star loop runs over this length; with ChapterMaxNum
        // at 30 it reads "chapter0Stars" through "chapter29Stars".
        chapterStars = new int[ChapterMaxNum];
        receiveBox = new bool[6];
        // Only hero objects are created here. Their inner weapon and skill elements, and all pet
        // and relic objects, are created inside SetLoadData when it finds them null.
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            _savePlayers[i] = new DataManager.SavePlayer();
        }

        Instance = this;

        SetLoadData();
        hadPassChapter = false;
        // When the InitSet switch is on, every progress flag is set as if the game had been fully
        // played, with the last chapter (ChapterMaxNum - 1) marked as passed.
        if (InitSet.instance.isPassAllChapter)//打开所有关卡
        {
            AllUnLock(ChapterMaxNum - 1);
        }
        // Saving right after loading writes default values for keys that did not exist yet on a
        // first run, and keeps any AllUnLock changes.
        SetSaveData();

        // Selects pet 0 as the current pet whenever it is owned, even if another pet was used
        // before.
        if (Instance._savePets[0].isHave)
        {
            Instance.curPetI = 0;
        }

        InitServerData();

        // Stops the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        // ItemChangedEvent is wrapped and attached to the global "LItemCountChangeEvent" listener,
        // so Top-panel refreshes follow item changes.
        RegisterItemCountChanged(ItemChangedEvent);

        // Loads the daily ad-view counters and resets them when the stored day-of-year differs
        // from today.
        GetAdvertisementInfo();
    }

    void Start()
    {
        // Runs once, after this object's Awake. LoadGiftConfig adds keys to giftDataConfig with
        // Dictionary.Add, so a second call on the same object would throw on the duplicate keys.
        LoadGiftConfig();
    }

    /// <summary>
    /// Sets the tutorial and first-time flags as if each one-off event had already happened, marks
    /// appointChapter as the last chapter passed, and makes sure pet 0 is owned and selected. It
    /// only changes memory; the caller must run SetSaveData to keep the result, as Awake does.
    /// </summary>
    public void AllUnLock(int appointChapter)
    {
        savePassChapterI = appointChapter;
        isPassStartCG = true;
        isNoDead = false;
        isFirstHurt = false;
        isFirstQte = false;
        isFirstPetSkill = false;
        isTeachLevelUp = true;
        isFirstChangePet = false;
        isBeBite = true;
        isBeSwallow = true;
        isSetFatal = true;
        isOrganTip = true;
        isNoHpChangePet = true;
        isOpenChapter4 = true;
        isTryUseBalailu = false;
        isBuyOnePercent = false;
        Instance.controlKind = 1;
        Instance.curPetI = 0;
        // Keeps curPetI = 0 valid by making sure the pet it points to is owned.
        if (!Instance._savePets[0].isHave)
        {
            Instance._savePets[0].isHave = true;
        }
    }

    /// <summary>
    /// 保存以上数据
    /// </summary>
    public void SetSaveData()
    {
        //人物信息
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            // Key scheme for each hero i: "Player{i}Level", "Player{i}Stage" and so on, with
            // weapons nested as "Player{i}SaveWeaponI{j}…" and skills as
            // "Player{i}SaveSkillI{j}Level". Bools are stored as 1 or 0. Every element of every
            // array is read, so all of them must be non-null, which SetLoadData ensures when Awake
            // runs it first.
            PlayerPrefs.SetInt("Player" + i + "Level", _savePlayers[i].level);
            PlayerPrefs.SetInt("Player" + i + "Stage", _savePlayers[i].stageI);
            PlayerPrefs.SetInt("Player" + i + "IsHave", _savePlayers[i].isHave ? 1 : 0);//是否持有这个人
            PlayerPrefs.SetInt("Player" + i + "IsUse", _savePlayers[i].isUse ? 1 : 0);
            for (int j = 0; j < _savePlayers[i].saveWeapons.Length; j++)
            {
                // Hero 2's third weapon, for example, is stored under "Player2SaveWeaponI2Level",
                // "Player2SaveWeaponI2StageI", "Player2SaveWeaponI2IsHave" and
                // "Player2SaveWeaponI2isTempUse".
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "Level", _savePlayers[i].saveWeapons[j].weaponLevel);
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "StageI", _savePlayers[i].saveWeapons[j].weaponStageI);
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "IsHave", _savePlayers[i].saveWeapons[j].isHave ? 1 : 0);
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "isTempUse", _savePlayers[i].saveWeapons[j].isTempUse ? 1 : 0);

            }
            for (int j = 0; j < _savePlayers[i].saveSkills.Length; j++)
            {
                PlayerPrefs.SetInt("Player" + i + "SaveSkillI" + j + "Level", _savePlayers[i].saveSkills[j].skillLevel);
            }

            // weaponI is the equipped slot index (0 to 2) that GetPower uses to pick the row in
            // the equipment config.
            PlayerPrefs.SetInt("Player" + i + "WeaponI", _savePlayers[i].weaponI);
            PlayerPrefs.SetInt("Player" + i + "PetI", _savePlayers[i].petI);
        }
        //宠物信息
        for (int i = 0; i < _savePets.Length; i++)
        {
            // Pet keys follow "SavePetI{i}…"; relic keys below follow "SaveHallowI{i}…" in the
            // same way.
            PlayerPrefs.SetInt("SavePetI" + i + "Level", _savePets[i].petLevel);
            PlayerPrefs.SetInt("SavePetI" + i + "StageI", _savePets[i].petStageI);
            PlayerPrefs.SetInt("SavePetI" + i + "IsHave", _savePets[i].isHave ? 1 : 0);
            PlayerPrefs.SetInt("SavePetI" + i + "isTempUse", _savePets[i].isTempUse ? 1 : 0);
            for (int j = 0; j < _savePets[i].saveSkills.Length; j++)
            {
                PlayerPrefs.SetInt("SavePetI" + i + "SaveSkillI" + j + "Level", _savePets[i].petStageI);
            }
        }
        //宝物信息
        for (int i = 0; i < _saveHallows.Length; i++)
        {
            PlayerPrefs.SetInt("SaveHallowI" + i + "Level", _saveHallows[i].hallowLevel);
            PlayerPrefs.SetInt("SaveHallowI" + i + "IsHave", _saveHallows[i].isHave ? 1 : 0);
            PlayerPrefs.SetInt("SaveHallowI" + i + "isTempUse", _saveHallows[i].isTempUse ? 1 : 0);
        }

        // One star count per chapter, stored under "chapter{i}Stars", with i running up to
        // chapterStars.Length - 1.
        for (int i = 0; i < chapterStars.Length; i++)
        {
            PlayerPrefs.SetInt("chapter" + i + "Stars", chapterStars[i]);
        }

        for (int i = 0; i < receiveBox.Length; i++)
        {
            PlayerPrefs.SetInt("receive" + i + "Box", receiveBox[i] ? 1 : 0);
        }

        // Global flags and settings each get a key that matches the field name, so renaming a key
        // here without renaming it in SetLoadData loses saved values.
        PlayerPrefs.SetInt("savePassChapterI", savePassChapterI);
        PlayerPrefs.SetInt("controlKind", controlKind);
        PlayerPrefs.SetInt("isPassStartCG", isPassStartCG ? 1 : 0);
        PlayerPrefs.SetInt("isNoDead", isNoDead ? 1 : 0);
        PlayerPrefs.SetInt("isVipby", isVipby ? 1 : 0);
        PlayerPrefs.SetInt("isVipzz", isVipzz ? 1 : 0);
        PlayerPrefs.SetInt("hasCharge", hasCharge ? 1 : 0);
        PlayerPrefs.SetInt("isBeBite", isBeBite ? 1 : 0);
        PlayerPrefs.SetInt("isBeSwallow", isBeSwallow ? 1 : 0);
        PlayerPrefs.SetInt("isSetFatal", isSetFatal ? 1 : 0);
        PlayerPrefs.SetInt("isOrganTip", isOrganTip ? 1 : 0);
        PlayerPrefs.SetInt("isNoHpChangePet", isNoHpChangePet ? 1 : 0);
        PlayerPrefs.SetInt("isOpenChapter4", isOpenChapter4 ? 1 : 0);
        PlayerPrefs.SetInt("isBuyQuanJueSeLiBao", isBuyQuanJueSeLiBao ? 1 : 0);
        PlayerPrefs.SetInt("isTryUseBalailu", isTryUseBalailu ? 1 : 0);
        PlayerPrefs.SetInt("isBuyOnePercent", isBuyOnePercent ? 1 : 0);
        PlayerPrefs.SetInt("isTeachLevelUp", isTeachLevelUp ? 1 : 0);
        PlayerPrefs.SetInt("isAllPetBuy", isAllPetBuy ? 1 : 0);
        for (int i = 0; i < isPlaySkill2.Length; i++)
        {
            PlayerPrefs.SetInt("isPlaySkill2" + i, isPlaySkill2[i] ? 1 : 0);
        }

        // This runs after all the writes and is not written by this call, so the chosen pet only
        // reaches storage on the next SetSaveData.
        if (Instance.curPetI < 0 && LevelManger.Instance != null && isHavePet())
        {
            Instance.curPetI = LevelManger.Instance.SelectLastPet();
        }
    }

    /// <summary>
    /// 读取文档数据
    /// </summary>
    public void SetLoadData()
    {
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            // Defaults when a key is missing: levels and stages start at 1, ownership and temp-use
            // flags at false (GetInt returns 0), and equipped weapon and pet indices at 0.
            _savePlayers[i].level = PlayerPrefs.GetInt("Player" + i + "Level", 1);
            _savePlayers[i].stageI = PlayerPrefs.GetInt("Player" + i + "Stage", 1);
            // With no default given, GetInt returns 0, so a hero counts as not owned until
            // "Player{i}IsHave" is 1; hero 0 is forced to owned further down.
            _savePlayers[i].isHave = PlayerPrefs.GetInt("Player" + i + "IsHave") == 1;
            _savePlayers[i].isUse = PlayerPrefs.GetInt("Player" + i + "IsUse", 0) == 1;

            for (int j = 0; j < _savePlayers[i].saveWeapons.Length; j++)
            {
                // The arrays made by SavePlayer start with null elements, so each WeaponProperty
                // is created here on first load and reused on later loads.
                if (_savePlayers[i].saveWeapons[j] == null)
                {
                    _savePlayers[i].saveWeapons[j] = new WeaponProperty();
                }
                _savePlayers[i].saveWeapons[j].weaponLevel = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "Level", 1);
                _savePlayers[i].saveWeapons[j].weaponStageI = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "StageI", 1);
                // Weapon slot 0 of every hero always counts as owned, whatever is stored for it.
                if (j == 0)
                {
                    _savePlayers[i].saveWeapons[j].isHave = true;
                }
                else
                {
                    _savePlayers[i].saveWeapons[j].isHave = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "IsHave") == 1;
                }
                _savePlayers[i].saveWeapons[j].isTempUse = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "isTempUse") == 1;

            }
            for (int j = 0; j < _savePlayers[i].saveSkills.Length; j++)
            {
                if (_savePlayers[i].saveSkills[j] == null)
                {
                    _savePlayers[i].saveSkills[j] = new SkillProperty();
                }
                // Skill levels start at 1 when missing, so GetPower's sum of the first three
                // skills starts at 3 for a new hero.
                _savePlayers[i].saveSkills[j].skillLevel = PlayerPrefs.GetInt("Player" + i + "SaveSkillI" + j + "Level", 1);
            }
            _savePlayers[i].weaponI = PlayerPrefs.GetInt("Player" + i + "WeaponI");
            _savePlayers[i].petI = PlayerPrefs.GetInt("Player" + i + "PetI");
        }

        // Pet and relic objects are created here if null; this is the only place in this class
        // that fills these arrays.
        for (int i = 0; i < _savePets.Length; i++)
        {
            if (_savePets[i] == null)
            {
                _savePets[i] = new PetProperty();
            }
            _savePets[i].petLevel = PlayerPrefs.GetInt("SavePetI" + i + "Level", 1);
            _savePets[i].petStageI = PlayerPrefs.GetInt("SavePetI" + i + "StageI", 1);
            _savePets[i].isHave = PlayerPrefs.GetInt("SavePetI" + i + "IsHave") == 1;
            _savePets[i].isTempUse = PlayerPrefs.GetInt("SavePetI" + i + "isTempUse") == 1;
            for (int j = 0; j < _savePets[i].saveSkills.Length; j++)
            {
                if (_savePets[i].saveSkills[j] == null)
                {
                    _savePets[i].saveSkills[j] = new SkillProperty();
                }
                _savePets[i].saveSkills[j].skillLevel = PlayerPrefs.GetInt("SavePetI" + i + "SaveSkillI" + j + "Level", 1);
            }
        }
        for (int i = 0; i < _saveHallows.Length; i++)
        {
            if (_saveHallows[i] == null)
            {
                _saveHallows[i] = new HallowProperty();
            }
            _saveHallows[i].hallowLevel = PlayerPrefs.GetInt("SaveHallowI" + i + "Level", 1);
            _saveHallows[i].isHave = PlayerPrefs.GetInt("SaveHallowI" + i + "IsHave") == 1;
            _saveHallows[i].isTempUse = PlayerPrefs.GetInt("SaveHallowI" + i + "isTempUse") == 1;
        }

        for (int i = 0; i < chapterStars.Length; i++)
        {
            // The default passed is the array's current value, which is 0 right after Awake
            // allocates it, so chapters with no stored key keep 0 stars.
            chapterStars[i] = PlayerPrefs.GetInt("chapter" + i + "Stars", chapterStars[i]);
        }
        for (int i = 0; i < receiveBox.Length; i++)
        {
            receiveBox[i] = PlayerPrefs.GetInt("receive" + i + "Box", 0) == 1;
        }

        // Hero 0 is always owned, so the player always has at least one usable hero.
        if (!_savePlayers[0].isHave)
        {
            _savePlayers[0].isHave = true;
        }

        // -1 is the "no chapter passed" value when the key has never been written.
        savePassChapterI = PlayerPrefs.GetInt("savePassChapterI", -1);
        controlKind = PlayerPrefs.GetInt("controlKind");

        isPassStartCG = PlayerPrefs.GetInt("isPassStartCG") == 1;
        // isNoDead is the only flag here that defaults to true; all the others default to false.
        isNoDead = PlayerPrefs.GetInt("isNoDead", 1) == 1;
        isVipby = PlayerPrefs.GetInt("isVipby") == 1;
        isVipzz = PlayerPrefs.GetInt("isVipzz") == 1;
        hasCharge = PlayerPrefs.GetInt("hasCharge") == 1;
        isBeBite = PlayerPrefs.GetInt("isBeBite") == 1;
        isBeSwallow = PlayerPrefs.GetInt("isBeSwallow") == 1;
        isSetFatal = PlayerPrefs.GetInt("isSetFatal") == 1;
        isOrganTip = PlayerPrefs.GetInt("isOrganTip") == 1;
        isNoHpChangePet = PlayerPrefs.GetInt("isNoHpChangePet") == 1;
        isOpenChapter4 = PlayerPrefs.GetInt("isOpenChapter4") == 1;
        isBuyQuanJueSeLiBao = PlayerPrefs.GetInt("isBuyQuanJueSeLiBao") == 1;
        isTryUseBalailu = PlayerPrefs.GetInt("isTryUseBalailu") == 1;
        isBuyOnePercent = PlayerPrefs.GetInt("isBuyOnePercent") == 1;
        isAllPetBuy = PlayerPrefs.GetInt("isAllPetBuy") == 1;
        isTeachLevelUp = PlayerPrefs.GetInt("isTeachLevelUp") == 1;
        for (int i = 0; i < isPlaySkill2.Length; i++)
        {
            isPlaySkill2[i] = PlayerPrefs.GetInt("isPlaySkill2" + i) == 1;
        }
    }
    #region 数据模块
    /// <summary>
    /// Unlock rule record for a pet (id, required level and diamond price), filled through the
    /// Inspector in petConditionUnlock.
    /// </summary>
    [System.Serializable]
    public class PetConditionUnlock
    {
        public int id;
        public int unlockLevel;
        public int unlockDiamondNum;
    }
    /// <summary>
    /// One hero's saved record. Array sizes are fixed here: three weapon slots and six skill slots.
    /// These sizes decide how many PlayerPrefs keys SetSaveData and SetLoadData write and read.
    /// </summary>
    [System.Serializable]
    public class SavePlayer
    {
        public ObscuredInt level;
        public ObscuredInt stageI;
        public ObscuredInt weaponI;
        public ObscuredInt petI;
        public bool isHave;
        public bool isUse;
        /// <summary>
        /// Slot index j is the weaponI used by GetWeaponItemId and GetPower; slot 0 is the only one
        /// with stages 1 to 3 mapped to different item ids.
        /// </summary>
        public WeaponProperty[] saveWeapons = new WeaponProperty[3];
        /// <summary>
        /// Six slots match GetSkillDamageId's stride of 6 per hero; GetPower adds up only the first
        /// three.
        /// </summary>
        public SkillProperty[] saveSkills = new SkillProperty[6];

    }
    [System.Serializable]
    public class WeaponProperty
    {
        public ObscuredInt weaponId;
        public ObscuredInt weaponLevel;
        public ObscuredInt weaponStageI;
        public ObscuredBool isHave;
        public ObscuredBool isTempUse;
    }
    /// <summary>
    /// Saved record for one pet; its three skill slots match GetPetSkillDamageId's stride of 3 per
    /// pet.
    /// </summary>
    [System.Serializable]
    public class PetProperty
    {
        public ObscuredInt petLevel;
        public ObscuredInt petStageI;
        public ObscuredBool isHave;
        public ObscuredBool isTempUse;
        public SkillProperty[] saveSkills = new SkillProperty[3];
    }
    /// <summary>
    /// Saved record for one relic. Only level and ownership feed GetPower; isTempUse is only stored
    /// and loaded.
    /// </summary>
    [System.Serializable]
    public class HallowProperty
    {
        public ObscuredInt hallowLevel;
        public ObscuredBool isHave;
        public ObscuredBool isTempUse;
    }
    /// <summary>
    /// The only nested record without the Serializable attribute, so Unity's serializer does not
    /// store it inside SavePlayer or PetProperty.
    /// </summary>
    public class SkillProperty
    {
        public ObscuredInt skillLevel;
    }
    #endregion



    #region 各种接口模块
    /// <summary>
    /// Static cache of combat power, one entry per hero; GetPower refills it fully on each call,
    /// and it is not saved.
    /// </summary>
    public static int[] fighterPower = new int[5];

    /// <summary>
    /// Computes each hero's combat power from config tables and writes it into fighterPower. Owned
    /// pets add a shared bonus (a tenth of their total attack and life, plus a tenth of their own
    /// power score). All owned relics add the same percentage bonuses to every hero, and the
    /// equipped weapon adds flat values.
    /// </summary>
    public void GetPower()
    {
        int addPetAtk;
        int addPetLife;

        double petFightPower;//伴宠的战力
        addPetAtk = 0;
        addPetLife = 0;
        petFightPower = 0;
        // Only owned pets count; their config row is chosen by pet index g and then by current
        // level.
        for (int g = 0; g < DataManager.Instance._savePets.Length; g++)
        {
            if (!DataManager.Instance._savePets[g].isHave)
                continue;
            Pet_Data petData = ConfigData.Instance().petConfigData[g][DataManager.Instance._savePets[g].petLevel];
            addPetAtk += petData.atk;
            addPetLife += petData.life;
            // Pet power score, for example with life 100, atk 10, critDamage 0.5, critRate 0.2 and
            // petBasic 50: 60 + 40 + 40×1.5×0.2 = 12, plus 50, giving 162. The hero formula below
            // adds a tenth of the pet total, here 16.2.
            petFightPower += (petData.life * 0.6 + petData.atk * 4 + petData.atk * 4 * (1 + petData.critDamage) * petData.critRate + petData.petBasic);
        }

        // Every hero is scored, owned or not, since fighterPower always has five entries.
        for (int i = 0; i < fighterPower.Length; i++)
        {
            float atkAddPercent = 0;
            float critDamageAddPercent = 0;
            float critRateAddPercent = 0;
            float dodgeRateAddPercent = 0;
            // Hero stats come from the config row for hero i at the saved level, so the config
            // must have a row for every reachable level.
            Hero_Data heroData = ConfigData.Instance().roleConfigData[i][DataManager.Instance._savePlayers[i].level];
            //圣物
            for (int j = 0; j < DataManager.Instance._saveHallows.Length; j++)
            {
                if (!DataManager.Instance._saveHallows[j].isHave)
                    continue;
                HallowData hallowData = ConfigData.Instance().hallowConfigData[j][DataManager.Instance._saveHallows[j].hallowLevel];
                atkAddPercent += hallowData.atkAddPercent;
                critDamageAddPercent += hallowData.critDamageAddPercent;
                critRateAddPercent += hallowData.critRateAddPercent;
                dodgeRateAddPercent += hallowData.dodgeRateAddPercent;
            }
            // Equipment rows are flattened three per hero: hero 2 with weaponI 1 uses row 2×3+1 =
            // 7. That row is then indexed by the slot's stage and then by its level.
            Equip_Data equipData = ConfigData.Instance().equipConfigData[i * 3 + DataManager.Instance._savePlayers[i].weaponI][DataManager.Instance._savePlayers[i].saveWeapons[DataManager.Instance._savePlayers[i].weaponI].weaponStageI][DataManager.Instance._savePlayers[i].saveWeapons[DataManager.Instance._savePlayers[i].weaponI].weaponLevel];
            // addPetAtk / 10 is integer division before the float cast, so a total pet attack of
            // 25 adds 2. Life uses 10d, so a pet life total of 25 adds 2.5.
            double atk = (heroData.atk * (1 + atkAddPercent) + equipData.atkAdd + (float)(addPetAtk / 10));
            double life = (heroData.life * (1 + atkAddPercent) + equipData.lifeAdd + addPetLife / 10d);
            double critRate = (heroData.critRate * (1 + critRateAddPercent) + equipData.critRateAdd);
            double critdamage = (heroData.critDamage * (1 + critDamageAddPercent) + equipData.critDamageAdd);
            double dodgeRate = (heroData.dodgeRate * (1 + dodgeRateAddPercent) + equipData.dodgeRateAdd);
            // Only skill slots 0 to 2 count toward the score, out of the six that are saved.
            double skillLvl = DataManager.Instance._savePlayers[i].saveSkills[0].skillLevel + DataManager.Instance._savePlayers[i].saveSkills[1].skillLevel + DataManager.Instance._savePlayers[i].saveSkills[2].skillLevel;
            // Worked example: life 1000, atk 100, critdamage 0.5, critRate 0.1, dodgeRate 0.05,
            // skillLvl 3, pet total 162 gives 600 + 400 + 60 + 25 + 30 + 16.2 = 1131.2, stored as
            // 1131.
            fighterPower[i] = (int)(Math.Round((life * 0.6 + atk * 4 + atk * 4 * (1 + critdamage) * critRate + dodgeRate * 500d + skillLvl * atk / 10d + petFightPower / 10d)));

        }
    }

    /// <summary>
    /// 要保存数据的一些接口
    /// </summary>
    public void upateGameSaveData(ItemType type, int num)
    {
        // Both arguments are ignored; any call simply saves everything.
        SetSaveData();
    }
    /// <summary>
    /// 根据人物序号获得物品id
    /// </summary>
    public ItemIdEnum GetPlayerItemId(int id)
    {
        // Any id outside 0 to 4 falls to the default, so it gets the same item as hero 0.
        ItemIdEnum ie = ItemIdEnum.DiJia;
        switch (id)
        {
            case 0:
                ie = ItemIdEnum.DiJia;
                break;
            case 1:
                ie = ItemIdEnum.SaiLuo;
                break;
            case 2:
                ie = ItemIdEnum.AiKeSi;
                break;
            case 3:
                ie = ItemIdEnum.AnYingAiKeSi;
                break;
            case 4:
                ie = ItemIdEnum.HuangJinDiJia;
                break;
            default:
                break;
        }
        return ie;
    }

    /// <summary>
    /// 根据宠物序号获得物品id
    /// </summary>
    public ItemIdEnum GetPetItemId(int id)
    {
        // Ids outside 0 to 3 return pet 0's item.
        ItemIdEnum ie = ItemIdEnum.DianZiGeMoLa;
        switch (id)
        {
            case 0:
                ie = ItemIdEnum.DianZiGeMoLa;
                break;
            case 1:
                ie = ItemIdEnum.ShengShouXiePaDun;
                break;
            case 2:
                ie = ItemIdEnum.JiFengBaLaiLu;
                break;
            case 3:
                ie = ItemIdEnum.ShiZiXingJiaLuMu;
                break;
            default:
                break;
        }
        return ie;
    }

    /// <summary>
    /// 根据武器部位序号获得物品id
    /// </summary>
    /// <param name="weaponI">武器部位序号</param>
    public ItemIdEnum GetWeaponItemId(int playerId, int weaponI)
    {
        // Also the result for a playerId outside 0 to 4, or for a slot-0 stage outside 1 to 3 for
        // hero 0.
        ItemIdEnum ie = ItemIdEnum.HuoZhiHun0;
        if (playerId == 0)
        {
            if (weaponI == 0)
            {
                // Slot 0's item depends on its saved stage (1, 2 or 3); for heroes 1 to 4, a stage
                // outside that range leaves the HuoZhiHun0 default unchanged.
                if (DataManager.Instance._savePlayers[0].saveWeapons[0].weaponStageI == 1)
                {
                    ie = ItemIdEnum.HuoZhiHun0;
                }
                if (DataManager.Instance._savePlayers[0].saveWeapons[0].weaponStageI == 2)
                {
                    ie = ItemIdEnum.YanZhiHun0;
                }
                if (DataManager.Instance._savePlayers[0].saveWeapons[0].weaponStageI == 3)
                {
                    ie = ItemIdEnum.HongLianZhiHun0;
                }
            }
            else if (weaponI == 1)
            {
                ie = ItemIdEnum.BingLeiPo;
            }
            else
            {
                // Any weaponI other than 0 or 1, including out-of-range values, maps to this
                // hero's third-slot item.
                ie = ItemIdEnum.DaDiZhenNu;
            }
        }
        else if (playerId == 1)
        {
            if (weaponI == 0)
            {
                if (DataManager.Instance._savePlayers[1].saveWeapons[0].weaponStageI == 1)
                {
                    ie = ItemIdEnum.LiangYinRen;
                }
                if (DataManager.Instance._savePlayers[1].saveWeapons[0].weaponStageI == 2)
                {
                    ie = ItemIdEnum.YueGuangRen;
                }
                if (DataManager.Instance._savePlayers[1].saveWeapons[0].weaponStageI == 3)
                {
                    ie = ItemIdEnum.XinYueRen;
                }
            }
            else if (weaponI == 1)
            {
                ie = ItemIdEnum.YaTeLanDiSiZhiRen;
            }
            else
            {
                ie = ItemIdEnum.BingRenQianXun;
            }
        }
        else if (playerId == 2)
        {
            if (weaponI == 0)
            {
                if (DataManager.Instance._savePlayers[2].saveWeapons[0].weaponStageI == 1)
                {
                    ie = ItemIdEnum.PuTongGuangJian;
                }
                if (DataManager.Instance._savePlayers[2].saveWeapons[0].weaponStageI == 2)
                {
                    ie = ItemIdEnum.LeiGuangJian;
                }
                if (DataManager.Instance._savePlayers[2].saveWeapons[0].weaponStageI == 3)
                {
                    ie = ItemIdEnum.TianLeiShan;
                }
            }
            else if (weaponI == 1)
            {
                ie = ItemIdEnum.LeiHuLiRen;
            }
            else
            {
                ie = ItemIdEnum.ShenShengTianTang;
            }
        }
        else if (playerId == 3)
        {
            if (weaponI == 0)
            {
                if (DataManager.Instance._savePlayers[3].saveWeapons[0].weaponStageI == 1)
                {
                    ie = ItemIdEnum.OuBuGuangJian;
                }
                if (DataManager.Instance._savePlayers[3].saveWeapons[0].weaponStageI == 2)
                {
                    ie = ItemIdEnum.OuBuLeiGuang;
                }
                if (DataManager.Instance._savePlayers[3].saveWeapons[0].weaponStageI == 3)
                {
                    ie = ItemIdEnum.TianLeiChengJie;
                }
            }
            else if (weaponI == 1)
            {
                ie = ItemIdEnum.HeiAnMoJian;
            }
            else
            {
                ie = ItemIdEnum.OuBuShengJian;
            }
        }
        else if (playerId == 4)
        {
            if (weaponI == 0)
            {
                if (DataManager.Instance._savePlayers[4].saveWeapons[0].weaponStageI == 1)
                {
                    ie = ItemIdEnum.HuoZhiHun1;
                }
                if (DataManager.Instance._savePlayers[4].saveWeapons[0].weaponStageI == 2)
                {
                    ie = ItemIdEnum.YanZhiHun1;
                }
                if (DataManager.Instance._savePlayers[4].saveWeapons[0].weaponStageI == 3)
                {
                    ie = ItemIdEnum.HongLianZhiHun1;
                }
            }
            else if (weaponI == 1)
            {
                ie = ItemIdEnum.GangTieZhiXin;
            }
            else
            {
                ie = ItemIdEnum.ShanYaoHuangJinZhiLi;
            }
        }
        return ie;
    }
    /// <summary>
    /// 根据圣物序号获得物品id
    /// </summary>
    public ItemIdEnum GetHolyItemId(int holyI)
    {
        // Indices 0 to 4 match _saveHallows; any other value returns relic 0's item.
        ItemIdEnum ie = ItemIdEnum.YinHeHuoHua;
        if (holyI == 0)
        {
            ie = ItemIdEnum.YinHeHuoHua;
        }
        else if (holyI == 1)
        {
            ie = ItemIdEnum.MengBiYouSiQiXi;
        }
        else if (holyI == 2)
        {
            ie = ItemIdEnum.TaiLuoHuiZhang;
        }
        else if (holyI == 3)
        {
            ie = ItemIdEnum.HuoHuaLengJing;
        }
        else if (holyI == 4)
        {
            ie = ItemIdEnum.AoTeGuangHuan;
        }
        return ie;
    }
    /// <summary>
    /// 根据伴宠id获取碎片id
    /// </summary>
    public ItemIdEnum GetFragmentId(int petId)
    {
        // Same pet order as GetPetItemId; unknown ids return pet 0's fragment.
        ItemIdEnum ie = ItemIdEnum.DianZiGeMoLaSuiPian;
        if (petId == 0)
        {
            ie = ItemIdEnum.DianZiGeMoLaSuiPian;
        }
        else if (petId == 1)
        {
            ie = ItemIdEnum.ShengShouXiePaDunSuiPian;
        }
        else if (petId == 2)
        {
            ie = ItemIdEnum.JiFengBaLaiLuSuiPian;
        }
        else if (petId == 3)
        {
            ie = ItemIdEnum.ShiZiXingJiaLuMuSuiPian;
        }
        return ie;
    }
    /// <summary>
    /// 根据道具类型获得商品id
    /// </summary>
    public ItemIdEnum GetUseItemId(ItemType itemType)
    {
        // Item types not listed in the switch return the JinBi id.
        ItemIdEnum ie = ItemIdEnum.JinBi;
        switch (itemType)
        {
            case ItemType.Gold:
                ie = ItemIdEnum.JinBi;
                break;
            case ItemType.Diamond:
                ie = ItemIdEnum.ZuanShi;
                break;
            case ItemType.Crystal:
                ie = ItemIdEnum.AoTeShuiJing;
                break;
            case ItemType.StarDust:
                ie = ItemIdEnum.XingZhiChen;
                break;
            case ItemType.GeMoLaFragment:
                ie = ItemIdEnum.DianZiGeMoLaSuiPian;
                break;
            case ItemType.XiePaDunFragment:
                ie = ItemIdEnum.ShengShouXiePaDunSuiPian;
                break;
            case ItemType.BaLaMuFragment:
                ie = ItemIdEnum.JiFengBaLaiLuSuiPian;
                break;
            case ItemType.ShiZiXingJiaLuMuFragment:
                ie = ItemIdEnum.ShiZiXingJiaLuMuSuiPian;
                break;
            default:
                break;
        }

        return ie;
    }

    /// <summary>
    /// 通过boss类型获取debuff效果
    /// </summary>
    public BuffEffect[] getDebuffEffects(BiontType biontType)
    {
        // Returns the effects of the first entry whose biontType matches, or null when no entry
        // does, so callers must handle null.
        for (int i = 0; i < BiontDebuffNums.Length; i++)
        {
            if (biontType == BiontDebuffNums[i].biontType)
            {
                return BiontDebuffNums[i].BuffEffects;
            }
        }
        return null;
    }
    #endregion


    #region 游戏内公用资源初始化
    [System.Serializable]
    public class BuffEffect
    {
        public AttackBuff attackBuff;         //Buff类型
        [VisibilityWithEnum("attackBuff", false, (int)AttackBuff.眩晕, (int)AttackBuff.无敌)]
        public GameObject effect;            //特效
        [VisibilityWithEnum("attackBuff", false, (int)AttackBuff.眩晕)]
        public float debuffTm;
        [VisibilityWithEnum("attackBuff", true, (int)AttackBuff.中毒, (int)AttackBuff.灼烧)]
        public float intervalTm;                  //持续伤害时间间隔
        [VisibilityWithEnum("attackBuff", true, (int)AttackBuff.中毒, (int)AttackBuff.灼烧, (int)AttackBuff.狂暴, (int)AttackBuff.护甲强化)]
        public float numBase;                   //数值基础
        [VisibilityWithEnum("attackBuff", true, (int)AttackBuff.中毒, (int)AttackBuff.灼烧, (int)AttackBuff.狂暴, (int)AttackBuff.护甲强化)]
        public float numAddWithLevel;           //随着角色等级提升 的加成  根据下面关系----->相同的buff值=numBase + player.Data.level * numAddWithLevel/100

    }
    /// <summary>
    /// Pairs a creature type with its debuff list; entries are set in the Inspector through
    /// BiontDebuffNums.
    /// </summary>
    [System.Serializable]
    public class BiontBuffNum
    {
        public BiontType biontType;
        public BuffEffect[] BuffEffects;
    }
    public BiontBuffNum[] BiontDebuffNums;

    private int hurtEffectCount;
    /// <summary>
    /// A plain counter with no logic in this class; other code increments and reads it to decide
    /// whether hit effects stack.
    /// </summary>
    public int HurtEffectCount { get { return hurtEffectCount; } set { hurtEffectCount = value; } }//受击信号计数，用来辅助判断叠加受击效果

    [System.Serializable]
    public class HurtEffect
    {
        public HurtEffectType hurtEffectType;
        public GameObject[] effects;
    }
    /// <summary>
    /// Lookup table filled in the Inspector; GetHurtEffect scans it in order.
    /// </summary>
    public HurtEffect[] hurtEffects;

    /// <summary>
    /// 根据受击效果类型和特效下标获取特效
    /// </summary>
    public GameObject GetHurtEffect(HurtEffectType hurtEffectType, int hurtEffectI)
    {
        // The first entry with a matching type wins. A missing type returns null, but an index
        // past that entry's effects array throws IndexOutOfRangeException.
        for (int i = 0; i < hurtEffects.Length; i++)
        {
            if (hurtEffects[i].hurtEffectType == hurtEffectType)
            {
                return hurtEffects[i].effects[hurtEffectI];
            }
        }
        return null;
    }

    /// <summary>
    /// Inspector pairing of a hit-sound kind with its clip; GetHitAc returns the first match or
    /// null.
    /// </summary>
    [System.Serializable]
    public class HitAudioClip
    {
        public PlayerHitAudioClip hitACType;
        public AudioClip hitAC;
    }
    public HitAudioClip[] HitAudioClips;

    /// <summary>
    /// 根据人物打击音效种类获取音频
    /// </summary>
    public AudioClip GetHitAc(PlayerHitAudioClip hitACType)
    {
        for (int i = 0; i < HitAudioClips.Length; i++)
        {
            if (HitAudioClips[i].hitACType == hitACType)
            {
                return HitAudioClips[i].hitAC;
            }
        }
        return null;
    }


    #endregion

    #region 引导设置
    /// <summary>
    /// 手指预制体
    /// </summary>
    public GameObject teachFinger;

    /// <summary>
    /// 开始教程
    /// </summary>
    public void SetStartTeach(TeachStep teachStep)
    {
        // The panel must be opened first, because GetUIObject is used straight away to reach its
        // PanelTutorial component.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTutorial);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetStartTeach(teachStep);
    }

    /// <summary>
    /// 结束教程
    /// </summary>
    public void SetEndTeach()
    {
        // Returns without doing anything when the tutorial panel object is not available, so it
        // can be called when no tutorial is running.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) == null) return;
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetEndTeach();
    }

    /// <summary>
    /// Only the most recent finger is tracked, so calling ShowFinger again without HideFinger
    /// leaves the older clone in the scene untracked.
    /// </summary>
    private GameObject fingerClone;
    /// <summary>
    /// 显示引导手指
    /// </summary>
    /// <param name="tipInfo">手指指尖位置</param>
    public void ShowFinger(TipInfo tipInfo)
    {
        // The clone is parented to FingerParent and reset to local origin and unit scale, so the
        // tip sits exactly on the parent's pivot.
        fingerClone = Instantiate(teachFinger, Vector3.zero, Quaternion.identity);
        fingerClone.transform.SetParent(tipInfo.FingerParent);
        fingerClone.transform.localPosition = Vector3.zero;
        fingerClone.transform.localScale = Vector3.one;
        // Copies the sorting order of the first renderer under TipParent so the finger draws at
        // that layer; if there is no renderer, -1 is applied.
        SetSortingOrder(fingerClone.transform, GetSortingOrder(tipInfo.TipParent));

        // The delayed action reads the fingerClone field when it fires, so it hides whichever
        // finger is current then, or does nothing if HideFinger has already cleared it. It
        // deactivates the finger rather than destroying it.
        if (tipInfo.destoryTm > 0)
        {
            //设置一段时间后隐藏这个引导
            Tool.SetCoroutine(this, () =>
            {
                if (fingerClone)
                {
                    fingerClone.SetActive(false);
                }
            }, tipInfo.destoryTm);
        }


        // SetFinger runs after parenting and sorting so FingerTip starts from the final transform.
        fingerClone.GetComponent<FingerTip>().SetFinger(tipInfo);
    }

    /// <summary>
    /// 隐藏引导手指
    /// </summary>
    public void HideFinger()
    {
        // Deactivates the clone and drops the reference; the GameObject is not destroyed.
        if (fingerClone == null) return;
        fingerClone.gameObject.SetActive(false);
        fingerClone = null;
    }

    /// <summary>
    /// 设置表现效果Sortingorder
    /// </summary>
    private void SetSortingOrder(Transform targetTF, int sortingOrder)
    {
        // Passing true includes inactive children, so renderers that are turned on later also get
        // the new order.
        Renderer[] renderers = targetTF.GetComponentsInChildren<Renderer>(true);
        foreach (var item in renderers)
        {
            item.sortingOrder = sortingOrder;
        }
    }

    /// <summary>
    /// 获取教程依附物体的Sortingorder
    /// </summary>
    private int GetSortingOrder(Transform targetTF)
    {
        Renderer[] renderers = targetTF.GetComponentsInChildren<Renderer>(true);
        // A target with no renderers logs an error and returns -1, which SetSortingOrder then
        // applies to the finger.
        if (renderers.Length <= 0)
        {
            Debug.LogError("引导教程不需要设置sortingorder,你设置了也没用");
            return -1;
        }
        return renderers[0].sortingOrder;
    }

    /// <summary>
    /// 该技能对应的伤害id
    /// </summary>
    public int GetSkillDamageId(int playerId, int index)
    {
        // Block of 6 ids per hero starting at 1000: hero 2, skill 3 gives 1000 + 12 + 3 = 1015.
        return 1000 + playerId * 6 + index;
    }
    /// <summary>
    /// 该技能对应的伴宠伤害id
    /// </summary>
    public int GetPetSkillDamageId(int petId, int index)
    {
        // Block of 3 ids per pet starting at 10000: pet 1, skill 2 gives 10000 + 3 + 2 = 10005.
        return 10000 + petId * 3 + index;
    }
    #endregion
    #region 服务器测试方法

    /// <summary>
    /// 游戏内设置的需要使用服务器数据的东西 比如购买导购等等
    /// </summary>
    [System.NonSerialized]
    public bool GeneralControl;//购买总开关
    [System.NonSerialized]
    public bool isCGGift;//CG关卡购买提示开关
    [System.NonSerialized]
    public bool ShowBtUI;//显示购买界面
    [System.NonSerialized]
    public bool isOneRoleGift;//第一章后是否购买角色（2元）
    [System.NonSerialized]
    public bool isTwoRoleChoose;//第三章后是否购买角色（3元或5元2选1）
    [System.NonSerialized]
    public bool isCanChapterBuy;//商城购买体力（20,18,12）
    [System.NonSerialized]
    public bool isTwoPetGift;//第三章后购买伴宠（5元2选1）
    [System.NonSerialized]
    public bool isThreePetChoose;//第九章后购买伴宠（7元3选1）
    [System.NonSerialized]
    public bool isFourRoleGift;//第九章购买角色（10元4选1）
    [System.NonSerialized]
    public bool isShowOnePercent;//游戏内1元钱礼包
    [System.NonSerialized]
    public bool isShopShowOnePercent;//商场6元钱礼包
    [System.NonSerialized]
    public bool isShowSecondPopup;//二次弹窗
    [System.NonSerialized]
    public bool isStopEnterMobileBack;//断网时界面显示渠道
    [System.NonSerialized]
    public bool isjsGiftShowNewImage;//第刀关礼包是否显示图片更新
    /// <summary>
    /// Serialized, but InitServerData always overwrites it from the channel id and the SDK's card
    /// check.
    /// </summary>
    public bool versionNumberPop;//版本号2.b新手福利
    [System.NonSerialized]
    public bool loginChannelSuccess;
    /// <summary>
    /// Inspector-filled pet unlock rules.
    /// </summary>
    public PetConditionUnlock[] petConditionUnlock;
    [System.NonSerialized]
    public bool isShowOnLine;
    [System.NonSerialized]
    public bool isShowSecondSure = true;

    
    /// <summary>
    /// Gift config key mapped to its parsed reward list. LoadGiftConfig fills it in Start, so it is
    /// empty during Awake.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, List<itemGet>> giftDataConfig = new System.Collections.Generic.Dictionary<int, List<itemGet>>();
    /// <summary>
    /// 初始化服务器配置
    /// </summary>
    public void InitServerData()
    {
        // When GeneralControl is off, or the channel is an operator channel, every purchase prompt
        // is forced off regardless of other server values; otherwise each switch is read from the
        // server, with the default in the second argument.
        GeneralControl = LBaseData.GetServerParamB("GeneralControl", false);

        if (LChannelID.IsOperators || !GeneralControl)
        {
            isCGGift = false;
            ShowBtUI = false;
            isOneRoleGift = false;
            isTwoRoleChoose = false;
            isCanChapterBuy = false;
            isTwoPetGift = false;
            isThreePetChoose = false;
            isFourRoleGift = false;
            // In the disabled branch the second popup is forced on, unlike the purchase switches.
            isShowSecondPopup = true;
            isjsGiftShowNewImage = true;
        }
        else
        {
            isCGGift = LBaseData.GetServerParamB("isCGGift", false);
            ShowBtUI = LBaseData.GetServerParamB("ShowBtUI", false);
            isOneRoleGift = LBaseData.GetServerParamB("isOneRoleGift", false);
            isTwoRoleChoose = LBaseData.GetServerParamB("isTwoRoleChoose", false);
            isCanChapterBuy = LBaseData.GetServerParamB("isCanChapterBuy", false);
            isTwoPetGift = LBaseData.GetServerParamB("isTwoPetGift", false);
            isThreePetChoose = LBaseData.GetServerParamB("isThreePetChoose", false);
            isFourRoleGift = LBaseData.GetServerParamB("isFourRoleGift", false);
            isShowSecondPopup = LBaseData.GetServerParamB("isShowSecondPopup", true);
            // The gift-box data string is only passed on when purchases are enabled; an empty
            // string is sent if the server has no "ShowGiftsbox" value.
            ShowGiftBox.self.GetShowGiftBoxData(LBaseData.GetServerParamS("ShowGiftsbox", string.Empty));
        }
        // The two listed channel ids never show the shop's one-percent gift; every other channel
        // shows it only when the payment SDK reports IsCMCard.
        if (LJoymeng.Instance.getChannelID() == "2000000" || LJoymeng.Instance.getChannelID() == "1000000")
        {
            isShopShowOnePercent = false;
        }
        else
        {
            if (LPayment.Instance.paySDK.IsCMCard)
            {
                isShopShowOnePercent = true;
            }
            else
            {
                isShopShowOnePercent = false;
            }
        }

        // Read from the server on every path, so it overrides the true set in the disabled branch
        // above.
        isjsGiftShowNewImage = LBaseData.GetServerParamB("isjsGiftShowNewImage", true);
        versionNumberPop = LJoymeng.Instance.getChannelID() == "2000000" || LPayment.Instance.paySDK.IsCUCard;

        // Checked last, so it overrides any server value for ShowBtUI.
        if (IsSpecialUser)
        {
            ShowBtUI = false;
        }
    }
    /// <summary>
    /// 注册道具改变事件
    /// </summary>
    /// <param name="callback">回调</param>
    public void RegisterItemCountChanged(System.Action<int, int, LogData> callback)
    {
        // Adds an anonymous listener that casts the event to LItemCountChangeEvent and forwards
        // the item id and count. The lambda is not kept, so this code cannot remove it later.
        LGameEventDispatcher.addListener("LItemCountChangeEvent",
        (sender, e) =>
        {
            LItemCountChangeEvent evt = (LItemCountChangeEvent)e;
            if (callback != null)
            {
                // LogData is always passed as null here, so callbacks must not rely on it.
                callback(evt.itemId,evt.nums, (LogData)null);
            }
        });
    }
    /// <summary>
    /// 道具改变事件
    /// </summary>
    private void ItemChangedEvent(int itemId, int nums, LogData logData)
    {
        // Refreshes the Top panel only for a nonzero change to item 1 or 2, and only when that
        // panel object exists.
        if (nums != 0)
        {
            if (itemId == 1 || itemId == 2)
            {
                if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top) != null)
                {
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().showTopData();
                }
            }
        }
    }
    /// <summary>
    /// Applies a granted item to the saved state and then saves. The count only matters for TiLi,
    /// which goes to EnargyManager; every other case sets ownership or stage fields, so granting
    /// twice gives the same state as granting once. Ids not in the switch change nothing but still
    /// trigger a save.
    /// </summary>
    public void ChangeItemCount(int itemId, int count)
    {
        ItemIdEnum ie = (ItemIdEnum)itemId;
        #region Switch
        switch (ie)
        {
            case ItemIdEnum.JinBi:
                {

                }
                break;
            case ItemIdEnum.ZuanShi:
                {

                }
                break;
            case ItemIdEnum.TiLi:
                {
                    EnargyManager.self.AddEnargy(count);
                }
                break;
            // Grants pet 2, heroes 3 and 4, and their third weapons, and equips that third weapon
            // (weaponI 2) on both heroes.
            case ItemIdEnum.HuangJinVIP:
                {
                    if (!Instance._savePets[2].isHave)
                    {
                        Instance._savePets[2].isHave = true;
                    }
                    Instance._savePlayers[3].saveWeapons[2].isHave = true;
                    Instance._savePlayers[4].saveWeapons[2].isHave = true;
                    Instance._savePlayers[3].isHave = true;
                    Instance._savePlayers[4].isHave = true;
                    Instance.isVipzz = true;
                    Instance._savePlayers[3].weaponI = 2;
                    Instance._savePlayers[4].weaponI = 2;
                }
                break;
            // Grants hero 2 and its second weapon; it moves the hero to slot 1 only if slot 0 was
            // equipped, so a third-slot choice is kept.
            case ItemIdEnum.BaiYinVIP:
                {
                    Instance._savePlayers[2].isHave = true;
                    Instance._savePlayers[2].saveWeapons[1].isHave = true;
                    if (Instance._savePlayers[2].weaponI == 0)
                    {
                        Instance._savePlayers[2].weaponI = 1;
                    }
                    Instance.isVipby = true;
                }
                break;
            case ItemIdEnum.DiJia:
                {

                    Instance._savePlayers[0].isHave = true;
                }
                break;
            case ItemIdEnum.SaiLuo:
                {

                    Instance._savePlayers[1].isHave = true;
                }
                break;
            case ItemIdEnum.AiKeSi:
                {

                    Instance._savePlayers[2].isHave = true;
                }
                break;
            case ItemIdEnum.AnYingAiKeSi:
                {

                    Instance._savePlayers[3].isHave = true;
                }
                break;
            case ItemIdEnum.HuangJinDiJia:
                {

                    Instance._savePlayers[4].isHave = true;
                }
                break;
            case ItemIdEnum.DianZiGeMoLa:
                {
                    if (!Instance._savePets[0].isHave)
                    {
                        Instance._savePets[0].isHave = true;
                    }
                }
                break;
            case ItemIdEnum.ShengShouXiePaDun:
                {
                    if (!Instance._savePets[1].isHave)
                    {
                        Instance._savePets[1].isHave = true;
                    }
                }
                break;
            case ItemIdEnum.JiFengBaLaiLu:
                {
                    if (!Instance._savePets[2].isHave)
                    {
                        Instance._savePets[2].isHave = true;
                    }
                }
                break;
            case ItemIdEnum.ShiZiXingJiaLuMu:
                {

                    if (!Instance._savePets[3].isHave)
                    {
                        Instance._savePets[3].isHave = true;
                    }
                }
                break;

            // Stage rule for slot-0 weapons: a stage-1 or stage-2 item raises the stage only while
            // it is below 2, and a stage-3 item always sets 3. So stage 2 plus a stage-1 item
            // stays 2, and stage 3 plus a stage-2 item stays 3.
            case ItemIdEnum.HuoZhiHun0:
                {

                    Instance._savePlayers[0].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[0].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[0].saveWeapons[0].weaponStageI = 1;
                    }

                }
                break;
            case ItemIdEnum.YanZhiHun0:
                {

                    Instance._savePlayers[0].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[0].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[0].saveWeapons[0].weaponStageI = 2;
                    }

                }
                break;
            case ItemIdEnum.HongLianZhiHun0:
                {

                    Instance._savePlayers[0].saveWeapons[0].isHave = true;
                    Instance._savePlayers[0].saveWeapons[0].weaponStageI = 3;

                }
                break;
            case ItemIdEnum.BingLeiPo:
                {

                    Instance._savePlayers[0].saveWeapons[1].isHave = true;

                }
                break;
            case ItemIdEnum.DaDiZhenNu:
                {

                    Instance._savePlayers[0].saveWeapons[2].isHave = true;

                }
                break;
            case ItemIdEnum.ShanYaoHuangJinZhiLi:
                {

                    Instance._savePlayers[4].saveWeapons[2].isHave = true;

                }
                break;
            case ItemIdEnum.PuTongGuangJian:
                {

                    Instance._savePlayers[2].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[2].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[2].saveWeapons[0].weaponStageI = 1;
                    }

                }
                break;
            case ItemIdEnum.LeiGuangJian:
                {

                    Instance._savePlayers[2].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[2].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[2].saveWeapons[0].weaponStageI = 2;
                    }

                }
                break;
            case ItemIdEnum.TianLeiShan:
                {

                    Instance._savePlayers[2].saveWeapons[0].isHave = true;
                    Instance._savePlayers[2].saveWeapons[0].weaponStageI = 3;

                }
                break;
            // Same equip rule as BaiYinVIP: a hero on slot 0 moves to slot 1, and any other choice
            // is kept.
            case ItemIdEnum.LeiHuLiRen:
                {

                    Instance._savePlayers[2].saveWeapons[1].isHave = true;
                    if (Instance._savePlayers[2].weaponI == 0)
                    {
                        Instance._savePlayers[2].weaponI = 1;
                    }

                }
                break;
            case ItemIdEnum.ShenShengTianTang:
                {

                    Instance._savePlayers[2].saveWeapons[2].isHave = true;

                }
                break;
            case ItemIdEnum.HeiAnMoJian:
                {

                    Instance._savePlayers[3].saveWeapons[1].isHave = true;

                }
                break;
            // Currency pack ids change nothing here; only the save at the end runs.
            case ItemIdEnum.JinBi10000:
                break;
            case ItemIdEnum.JinBi50000:
                break;
            case ItemIdEnum.JinBi150000:
                break;
            case ItemIdEnum.ZuanShi288:
                break;
            case ItemIdEnum.ZuanShi888:
                break;
            case ItemIdEnum.ZuanShi1500:
                break;
            // Marks heroes 0, 2, 3 and 4 as owned; hero 1 is not part of this bundle.
            case ItemIdEnum.QuanJueSeLiBao:
                {
                    Instance._savePlayers[0].isHave = true;
                    Instance._savePlayers[2].isHave = true;
                    Instance._savePlayers[3].isHave = true;
                    Instance._savePlayers[4].isHave = true;
                    Instance.isBuyQuanJueSeLiBao = true;
                }
                break;
            // Grants pets 0 to 2, the same three that isBuyAllPet checks.
            case ItemIdEnum.ChongWuDaLiBao:
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (!Instance._savePets[i].isHave)
                        {
                            Instance._savePets[i].isHave = true;
                        }
                    }
                }
                break;
            // Grants relic 3, the same one as HuoHuaLengJing, and also sets hasCharge.
            case ItemIdEnum.ShouChongLiBao:
                {
                    Instance._saveHallows[3].isHave = true;
                    Instance.hasCharge = true;
                }
                break;
            case ItemIdEnum.HuoHuaLengJing:
                {

                    Instance._saveHallows[3].isHave = true;

                }
                break;
            case ItemIdEnum.TaiLuoHuiZhang:
                {

                    Instance._saveHallows[2].isHave = true;

                }
                break;
            case ItemIdEnum.AoTeGuangHuan:
                {

                    Instance._saveHallows[4].isHave = true;

                }
                break;
            case ItemIdEnum.MengBiYouSiQiXi:
                {

                    Instance._saveHallows[1].isHave = true;

                }
                break;
            case ItemIdEnum.YinHeHuoHua:
                {

                    Instance._saveHallows[0].isHave = true;

                }
                break;
            case ItemIdEnum.OuBuGuangJian:
                {

                    Instance._savePlayers[3].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[3].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[3].saveWeapons[0].weaponStageI = 1;
                    }

                }
                break;
            case ItemIdEnum.OuBuLeiGuang:
                {

                    Instance._savePlayers[3].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[3].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[3].saveWeapons[0].weaponStageI = 2;
                    }

                }
                break;
            case ItemIdEnum.TianLeiChengJie:
                {

                    Instance._savePlayers[3].saveWeapons[0].isHave = true;
                    Instance._savePlayers[3].saveWeapons[0].weaponStageI = 3;

                }
                break;
            case ItemIdEnum.OuBuShengJian:
                {

                    Instance._savePlayers[3].saveWeapons[2].isHave = true;

                }
                break;
            case ItemIdEnum.HuoZhiHun1:
                {

                    Instance._savePlayers[4].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[4].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[4].saveWeapons[0].weaponStageI = 1;
                    }

                }
                break;
            case ItemIdEnum.YanZhiHun1:
                {

                    Instance._savePlayers[4].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[4].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[4].saveWeapons[0].weaponStageI = 2;
                    }

                }
                break;
            case ItemIdEnum.HongLianZhiHun1:
                {

                    Instance._savePlayers[4].saveWeapons[0].isHave = true;
                    Instance._savePlayers[4].saveWeapons[0].weaponStageI = 3;

                }
                break;
            case ItemIdEnum.GangTieZhiXin:
                {

                    Instance._savePlayers[4].saveWeapons[1].isHave = true;

                }
                break;
            case ItemIdEnum.LiangYinRen:
                {

                    Instance._savePlayers[1].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[1].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[1].saveWeapons[0].weaponStageI = 1;
                    }

                }
                break;
            case ItemIdEnum.YueGuangRen:
                {

                    Instance._savePlayers[1].saveWeapons[0].isHave = true;
                    if (Instance._savePlayers[1].saveWeapons[0].weaponStageI < 2)
                    {
                        Instance._savePlayers[1].saveWeapons[0].weaponStageI = 2;
                    }

                }
                break;
            case ItemIdEnum.XinYueRen:
                {

                    Instance._savePlayers[1].saveWeapons[0].isHave = true;
                    Instance._savePlayers[1].saveWeapons[0].weaponStageI = 3;

                }
                break;
            case ItemIdEnum.YaTeLanDiSiZhiRen:
                {

                    Instance._savePlayers[1].saveWeapons[1].isHave = true;

                }
                break;
            case ItemIdEnum.BingRenQianXun:
                {

                    Instance._savePlayers[1].saveWeapons[2].isHave = true;

                }
                break;
        }
        #endregion
        // Every path saves all data, including ids that the switch does not handle.
        Instance.SetSaveData();
    }
    /// <summary>
    /// 展示获得物品奖励
    /// </summary>
    public void AwardGetShow(List<itemGet> ig)
    {
        // The panel is opened before it is looked up, because GetUIObject is used straight away to
        // reach its PanelGetNew component.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(ig.ToArray());
    }
    /// <summary>
    /// True as soon as any of the four pet slots is owned; SetSaveData uses it before asking
    /// LevelManger to choose a pet.
    /// </summary>
    public bool isHavePet()
    {
        for (int i = 0; i < Instance._savePets.Length; i++)
        {
            if (Instance._savePets[i].isHave)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Checks only pets 0 to 2, so pet 3's ownership does not affect the result.
    /// </summary>
    public bool isBuyAllPet()
    {
        for (int i = 0; i < 3; i++)
        {
            if (!Instance._savePets[i].isHave)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    /// <summary>
    /// 加载礼包信息
    /// </summary>
    public void LoadGiftConfig()
    {
        // Each gift's awards string is a list separated by ';' of "itemId,count" pairs:
        // "12,500;3,1", for example, becomes two itemGet entries, (12, 500) and (3, 1).
        string[] tempVec;
        foreach (int index in ConfigData.Instance().giftConfigData.Keys)
        {
            GiftData gd = ConfigData.Instance().giftConfigData[index];
            tempVec = gd.awards.Split(';');
            List<itemGet> ListTemp = new List<itemGet>();
            for (int a = 0; a < tempVec.Length; a++)
            {
                string[] parameter = tempVec[a].Split(',');
                itemGet temp = new itemGet();
                // int.Parse throws on a malformed or missing field, and a pair without a comma
                // throws IndexOutOfRangeException, stopping the load for all later gifts.
                temp.itemEnum = (ItemIdEnum)int.Parse(parameter[0]);
                temp.cnt = int.Parse(parameter[1]);
                ListTemp.Add(temp);
            }
            // Dictionary.Add throws if the key already exists, so this must run only once on a
            // given object.
            giftDataConfig.Add(index, ListTemp);
        }
    }
    /// <summary>
    /// 添加道具
    /// </summary>
    public void AddGameItem(ItemIdEnum ie, int cnt)
    {
        // Currencies and pet fragments are counted through Payment.AddItem. Every other id,
        // including whole pets, goes to ChangeItemCount, which sets ownership fields and saves.
        switch (ie)
        {
            case ItemIdEnum.ZuanShi:
            case ItemIdEnum.JinBi:
            case ItemIdEnum.XingZhiChen:
            case ItemIdEnum.AoTeShuiJing:
            case ItemIdEnum.DianZiGeMoLaSuiPian:
            case ItemIdEnum.ShengShouXiePaDunSuiPian:
            case ItemIdEnum.JiFengBaLaiLuSuiPian:
            case ItemIdEnum.ShiZiXingJiaLuMuSuiPian:
                Payment.Instance.AddItem(ie, cnt);
                break;
            // These three cases share the default path; ShiZiXingJiaLuMu reaches the same code
            // through default.
            case ItemIdEnum.DianZiGeMoLa:
            case ItemIdEnum.ShengShouXiePaDun:
            case ItemIdEnum.JiFengBaLaiLu:
            default:
                ChangeItemCount((int)ie, cnt);
                break;
            
        }
    }
    /// <summary>
    /// Returns 0 for any id that is not a pet, the same value as the first pet.
    /// </summary>
    int GetPetIdWithItemId(ItemIdEnum ie)
    {
        switch (ie)
        {
            case ItemIdEnum.DianZiGeMoLa:
                return 0;
            case ItemIdEnum.ShengShouXiePaDun:
                return 1;
            case ItemIdEnum.JiFengBaLaiLu:
                return 2;
            case ItemIdEnum.ShiZiXingJiaLuMu:
                return 3;
            default:
                return 0;
        }
    }
    #region 现成广告播放部分
    /// <summary>
    /// 游戏内计时器  这部分要求用在优先级比较高的操作 用真实时间
    /// </summary>
    public IEnumerator GameDelayTime(float delaytime)
    {
        // Real time is used so the wait still ends while the game is paused.
        float starttime = (Time.realtimeSinceStartup);//只用于计数 所以用真实时间
        // With timeScale at 0, WaitForSeconds would never finish, so the coroutine polls real time
        // every frame instead.
        if (Time.timeScale == 0)
        {
            while ((Time.realtimeSinceStartup) < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            // When the game is not paused, the wait uses scaled time, so a timeScale of 0.5
            // roughly doubles the real duration.
            yield return new WaitForSeconds(delaytime);
        }
    }

    /// <summary>
    /// Callback hooks for month-card flows; subscribers attach to one of the three events.
    /// </summary>
    public delegate void MonthDel();
    public event MonthDel monthDel;
    public event MonthDel monthDelForGold;
    public event MonthDel monthDelForDiamond;
    [System.NonSerialized]
    public bool isHideMonth;
    /// <summary>
    /// Only the first non-null event fires, in the order general, gold, diamond, so gold and
    /// diamond listeners run here only when no general listener is subscribed.
    /// </summary>
    public void CallMonthDel()
    {
        isHideMonth = true;
        if (monthDel != null)
        {
            monthDel();
        }
        else if (monthDelForGold != null)
        {
            monthDelForGold();
        }
        else if (monthDelForDiamond != null)
        {
            monthDelForDiamond();
        }
    }

    public void CallMonthDelForGold()
    {
        isHideMonth = true;
        if (monthDelForGold != null)
        {
            monthDelForGold();
        }
    }

    public void CallMonthDelForDiamond()
    {
        isHideMonth = true;
        if (monthDelForDiamond != null)
        {
            monthDelForDiamond();
        }
    }

    /// <summary>
    /// Holds the last known video outcome; OnVideoGiftPackgeClick returns it.
    /// </summary>
    private bool isLookSuccess;

    //新视频播放
    public bool OnVideoGiftPackgeClick(int pos, Transform parent, Action callback, Action failueAct = null)
    {
        // In the Windows editor no SDK is called: a tip is shown, the result is false, and the
        // failure action runs at once.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            panelShowTips.ShowWordTips("PC上你看个机巴");
            isLookSuccess = false;
            if (failueAct != null)
            {
                failueAct();
            }
        }
        else
        {
            // GMGSDK reports the outcome through this callback; callback runs only on Finished,
            // and every other listed code shows a localized tip and runs failueAct.
            GMGSDK.ShowAdAndVideo(pos, (bool success, PushType type, AdPlayResultCode resultCode, int cdTm) =>
            {
                Debug.Log("type" + type);
                Debug.Log("resultCode" + resultCode);
                // Results for other push types are only logged and leave isLookSuccess unchanged.
                if (type == PushType.Video || type == PushType.PlayVideo)
                {
                    switch (resultCode)
                    {
                        case AdPlayResultCode.CanNotPlay://不可播放
                            // The tip formats cdTm into the "VideoPlayCD" string, so that string
                            // needs a {0} placeholder.
                            panelShowTips.ShowWordTips(string.Format(LanguageManager.instance.GetString("VideoPlayCD"), cdTm));
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.CanNotPlayOfVip://可播放，VIP用户
                            panelShowTips.ShowWordTips(LanguageManager.instance.GetString("VipJump"));
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.Finished://完整播放视频
                            // callback runs before the flag is set, so code inside callback still
                            // sees the previous isLookSuccess value.
                            callback();
                            isLookSuccess = true;
                            break;
                        case AdPlayResultCode.NoVilide://没有广告单元（推送二次弹窗参数为空）
                            panelShowTips.ShowWordTips(LanguageManager.instance.GetString("PlayOtherVideo"));
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.NumberMax://播放次数达到上限
                            panelShowTips.ShowWordTips(LanguageManager.instance.GetString("VideoPlayMax"));
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.Jump://播放中跳过
                            panelShowTips.ShowWordTips(LanguageManager.instance.GetString("VideoJump"));
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.NetError://没有网络
                            panelShowTips.ShowWordTips(LanguageManager.instance.GetString("UnknowData"));
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.NoCallBack:
                            panelShowTips.ShowWordTips(LanguageManager.instance.GetString("NoData"));
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                               
                                failueAct();
                            }
                            break;
                        default:
                            break;
                    }
                }


            });
        }
        // Returns isLookSuccess as it stands at this point; it matches this call's result only if
        // the SDK ran the callback before ShowAdAndVideo returned.
        return isLookSuccess;
    }

    //开屏广告
    public void OpenScreenAdvertisement(int pos)
    {
        // Shows the ad at the given position and ignores whatever the SDK reports back.
        int adversPos = pos;//广告位置
        GMGSDK.ShowAdAndVideo(adversPos, delegate (bool success, PushType type, AdPlayResultCode resultCode, int id)
        {

        });
    }
    #endregion

    #region 显示广告界面次数(重置显示次数)

    /// <summary>
    /// 二次弹窗界面看视频次数(三个广告位使用同一个)
    /// </summary>
    [Tooltip("选人界面看视频次数")]
    public int appointVideoCntConfig;
    /// <summary>
    /// Today's count of character-select videos, capped at appointVideoCntConfig by
    /// AppointVideoGetAward and reset each new day.
    /// </summary>
    [System.NonSerialized]
    public int curAppointPanelShowCnt;

    /// <summary>
    /// 胜利界面看视频双倍奖励次数
    /// </summary>
    [Tooltip("胜利界面看视频双倍奖励的次数")]
    public int doubleAwardVideoShowCntConfig;
    [System.NonSerialized]
    public int curDoubleAwardVideoCnt;

    /// <summary>
    /// 商城界面三种钻石看视频次数
    /// </summary>
    [Tooltip("商城界面看视频次数")]
    public int ShopVideoShowCntConfig;
    [System.NonSerialized]
    public int curShopJinBiVideoCnt;
    [System.NonSerialized]
    public int curShopZuanShiVideoCnt;

    /// <summary>
    /// 三个章节复活界面看视频次数
    /// </summary>
    [Tooltip("复活界面看视频次数")]
    public int ReviveVideoShowCntConfig;
    /// <summary>
    /// Per-chapter revive-video allowance, fixed at 30 entries, loaded with a default of 1 and set
    /// back to 1 on each new day.
    /// </summary>
    public int[] chapterReviveVideoCnt = new int[30];//章节复活看视频次数
    [System.NonSerialized]
    public int curReviveVideoCnt;

    /// <summary>
    /// 金币二次弹窗看视频次数
    /// </summary>
    [Tooltip("金币二次弹窗看视频的次数")]
    public int JinBiTanChuangVideoShowCntConfig;
    [System.NonSerialized]
    public int curJinBiTanChuangVideoShowCnt;

    /// <summary>
    /// 钻石二次弹窗看视频次数
    /// </summary>
    [Tooltip("钻石二次弹窗看视频的次数")]
    public int ZuanShiTanChuangVideoShowCntConfig;
    [System.NonSerialized]
    public int curZuanShiTanChuangVideoShowCnt;

    /// <summary>
    /// 碎片二次弹窗看视频次数
    /// </summary>
    [Tooltip("碎片二次弹窗看视频的次数")]
    public int FragmentTanChuangVideoShowCntConfig;
    [System.NonSerialized]
    public int curFragmentTanChuangVideoShowCnt;

    /// <summary>
    /// Day-of-year when the counters were last reset, stored in PlayerPrefs and compared with today
    /// on each start.
    /// </summary>
    [System.NonSerialized]
    public int saveLastPayDayOfYear;

    /// <summary>
    /// 获取广告个数
    /// </summary>
    void GetAdvertisementInfo()
    {
        // Loads each daily counter with a default of 0 and each chapter allowance with a default
        // of 1. If the stored day-of-year differs from today's, it writes today and sets every
        // counter back to 0 and every chapter allowance back to 1, both in memory and in
        // PlayerPrefs.
        for (int i = 0; i < chapterReviveVideoCnt.Length; i++)
        {
            chapterReviveVideoCnt[i] = PlayerPrefs.GetInt("chapter" + i + "ReviveVideo", 1);
        }

        curAppointPanelShowCnt = PlayerPrefs.GetInt("curAppointPanelShowCnt", 0);
        curReviveVideoCnt = PlayerPrefs.GetInt("curReviveVideoCnt", 0);
        curShopJinBiVideoCnt = PlayerPrefs.GetInt("curShopJinBiVideoCnt", 0);
        curShopZuanShiVideoCnt = PlayerPrefs.GetInt("curShopZuanShiVideoCnt", 0);
        curDoubleAwardVideoCnt = PlayerPrefs.GetInt("curDoubleAwardVideoCnt", 0);
        saveLastPayDayOfYear = PlayerPrefs.GetInt("saveLastPayDayOfYear", 0);
        curJinBiTanChuangVideoShowCnt = PlayerPrefs.GetInt("curJinBiTanChuangVideoShowCnt", 0);
        curZuanShiTanChuangVideoShowCnt = PlayerPrefs.GetInt("curZuanShiTanChuangVideoShowCnt", 0);
        curFragmentTanChuangVideoShowCnt = PlayerPrefs.GetInt("curFragmentTanChuangVideoShowCnt", 0);
        // Only DayOfYear is compared, so two dates with the same day number count as the same day.
        if (saveLastPayDayOfYear != DateTime.Now.DayOfYear)
        {
            saveLastPayDayOfYear = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("saveLastPayDayOfYear", DateTime.Now.DayOfYear);
            curAppointPanelShowCnt = 0;
            PlayerPrefs.SetInt("curAppointPanelShowCnt", 0);
            curReviveVideoCnt = 0;
            PlayerPrefs.SetInt("curReviveVideoCnt", 0);
            curShopJinBiVideoCnt = 0;
            PlayerPrefs.SetInt("curShopJinBiVideoCnt", 0);
            curShopZuanShiVideoCnt = 0;
            PlayerPrefs.SetInt("curShopZuanShiVideoCnt", 0);
            curDoubleAwardVideoCnt = 0;
            PlayerPrefs.SetInt("curDoubleAwardVideoCnt", 0);
            curJinBiTanChuangVideoShowCnt = 0;
            PlayerPrefs.SetInt("curJinBiTanChuangVideoShowCnt", 0);
            curZuanShiTanChuangVideoShowCnt = 0;
            PlayerPrefs.SetInt("curZuanShiTanChuangVideoShowCnt", 0);
            curFragmentTanChuangVideoShowCnt = 0;
            PlayerPrefs.SetInt("curFragmentTanChuangVideoShowCnt", 0);
            for (int i = 0; i < chapterReviveVideoCnt.Length; i++)
            {
                chapterReviveVideoCnt[i] = 1;
                PlayerPrefs.SetInt("chapter" + i + "ReviveVideo", chapterReviveVideoCnt[i]);
            }
        }

    }

   
    //选人界面看视频获取奖励钻石
    public void AppointVideoGetAward()
    {
        // Increments and caps the count (with a config of 3, a fourth view stays at 3) and saves
        // it. It still grants 20 diamonds and shows the reward panel even when the cap is already
        // reached.
        curAppointPanelShowCnt++;
        if (curAppointPanelShowCnt >= Instance.appointVideoCntConfig)
        {
            curAppointPanelShowCnt = Instance.appointVideoCntConfig;
        }
        PlayerPrefs.SetInt("curAppointPanelShowCnt", curAppointPanelShowCnt);
        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 20);
        AppointVideoShowAwardGet();
    }
    //选人界面看视频显示获得物品
    itemGet[] itemGetNews;
    /// <summary>
    /// Builds a one-entry reward list of 20 diamonds, matching the amount granted above, and opens
    /// the reward panel with it.
    /// </summary>
    void AppointVideoShowAwardGet()
    {
        itemGetNews = new itemGet[1];
        for (int i = 0; i < 1; i++)
        {
            itemGetNews[i] = new itemGet();
        }
        itemGetNews[0].itemEnum = ItemIdEnum.ZuanShi;
        itemGetNews[0].cnt = 20;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews);
    }

    #endregion
}
