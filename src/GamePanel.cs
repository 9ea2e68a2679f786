using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LSDK;
using System.Linq;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class GamePanel : MonoBehaviour
{
    public Image imgPortrait;
    public Image imgMonsterPortrait;
    public Text textHeroName;
    public Text textMonsterName;
    public Image imgHp;
    public GameObject goMonstHp;
    public Image imgMonst;
    public Sprite[] spMonst;
    public GameObject gObjKO;
    public Sprite[] spAoteman;
    public Sprite[] spPet;
    public Image[] imgHeadAtm;
    public Image[] imgHeadPet;
    bool isHasPet;
    public Text textKO;
    public Image imgKO;
    public GameObject[] effectBtnKO;
    public GameObject btnQte;
    public float qteStayTime = 3f;
    [System.Serializable]
    public class ShouGan
    {
        public int clickNum;
        public float addSpeed;
    }
    public Transform tfPause;
    public Transform tfExit;
    public Transform tfRevive;
    public GameObject[] AllUI;
    public Image[] countDown;
    public RectTransform qteFalseRect;
    GameObject MyHPTF;
    float monsterCurHp;
    float monsterMaxHp;
    bool isRevive = false;
    public bool beQTE = false;
    public float QTETime = 0;
    public ShouGan[] shouGans;
    public float reduce = 0;
    public float QTEDelayCountTime = 1f;
    public GameObject gObjSpeedLine;
    float curQTETm = 0;
    public GameObject[] otherButton;
    public RectTransform tfQteArea;
    public GameObject btnPause;
    public QTEButtonTime[] qteButtonTime;
    public static List<CurrentButton> currentButton;
    bool isQteFail = false;
    public GameObject objWinTips;
    public GameObject combo;
    public Sprite[] comboSpite;
    public Image[] imgComboNum;
    [System.NonSerialized]
    public float lastClickScreenTm = 0;
    public GameObject normalAlarm;
    public Text textNormalAlarm;
    public GameObject bossAlarm;
    float energyBarTime = 0f;
    public Text[] textSkillCD;
    public Sprite[] spNum;
    public Button btnBigAoteman;
    public Button btnBigPet;
    public Button btnSmallAoteman;
    public Button btnSmallPet;

    // 切换宠物CD
    public int switchCD;
    public GameObject[] objSkill;
    float[] skillCD = new float[4];
    float[] skillPetCD = new float[4];
    int reviveTime = 1;
    public Image[] imgSkill;
    public Image[] imgSkillCD;

    //血量低闪警报
    public Image imgRed;
    public int redPercent;
    public int flashSpeed;
    bool isOpenAlert;

    #region 操作
    public GameObject[] controlPad;
    #endregion

    #region 技能
    #endregion

    #region QTE
    public GameObject qteTips;
    public RectTransform qteClickTip;
    public Animator aniSkill2;
    public GameObject objSkill2Around;
    #endregion

    #region 手表时间
    bool hasWatch = false;
    public GameObject gObjWatch;
    public GameObject gObjWatchRed;
    public Text textWatch;
    float totalTime = 0;
    #endregion

    #region 切换角色

    bool hasSetSkill2True = false;
    #endregion

    public GameObject[] effectKO;
    public float koWordDelayTime = 0;
    public GameObject objUnLockPetTips;
    public Image[] imgBuff;
    bool isInClickBuff = false;
    public RectTransform rtSky;
    public GameObject[] effectClick;
    public Damage damage;
    int changeTimes;
    int changeTotalTimes;
    public int[] changeLevel;
    public Image[] imgChangeTimes;
    public Sprite[] spChangeTimes;
    public Image[] imgChangeTotalTimes;
    public Sprite[] spChangeTotalTimes;
    float petStayTime = 0;
    public IntFloat[] petLevelStarTime;
    float petCurStayTime = 0;
    public Image[] imgPetTimes;
    public Button btnSkill3;
    public GameObject effectCallPet;
    public RawImage gObjPetCard;
    public Texture[] gObjPetCardTexture;
    public Renderer nowRenderer;
    public float switchingTime;
    public GameObject xuetiao;
    public GameObject timeBar;
    public Image imgPetTime;
    public Transform tfPetTimeEffect;
    public Text textCountDown;
    bool isClickExit = false;
    public Text textRevive;

    //濒死划线变色
    [System.NonSerialized]
    public bool isCanSetDeadTeach = false;
    public GameObject objDeadUpgrade;

    public Color[] color;

    public MonsterBloodBar mBloodBar;
    public GameObject gObjGameMap;
    float beforeUnscaleTime = 0f;

    //疲劳
    public GameObject gObjEnergyBar;
    public Image imgEnergyBar;
    public float addBarPersent = 0f;
    public float consumePersent = 0f;
    bool energyReturn = false;
    float energyUncountTime = 0f;

    //QTE连续时间
    float intervialQTETime = 0f;
    float curIntervialQTETm = 0f;
    float delayQTETime = 0f;

    int clickNum = 0;
    float lastClickTm = 0;

    //被影藏掉的gameObject集合
    List<GameObject> gObjHideList;

    public GameObject gObjGo;
    float noEnemyTime = 0;

    //BOSS
    public GameObject ginsengOn;
    public Image imgBackName;
    public GameObject[] monsterName;

    //防守
    public GameObject objStruggleTip;
    public Image imgStruggleRate;

    public Transform winEffectRect;

    //器官
    Action activeOrgan;
    public RectTransform OrganRect;

    //教程
    bool isInAttack = false;
    bool isNoConsumeSwitchTime;
    bool isTeachChangePet = false;
    bool isCheckAttack = false;
    bool isCheckSkill0 = false;
    bool isCheckPetSkill = false;
    bool isCheckChangePet = false;

    public TeachStep tutorialForward;
    public TeachStep tutorialCorss;
    public TeachStep tutorialAttack;
    public TeachStep tutorialSkill0;
    public TeachStep tutorialClimbForward;
    public TeachStep tutorialClimbCorss;
    public TeachStep tutorialPetSkill;
    public TeachStep tutorialChangePet;
    public TeachStep tutorialReviveUpgrade;
    public TeachStep tutorialFreeRevive;
    public TeachStep tutorialQteBtn0;
    public TeachStep tutorialQteBtn1;
    public TeachStep tutorialDogBite;
    public TeachStep tutorialGijielaSwallow;
    public TeachStep tutorialPetTime;
    public TeachStep turorialQteAttack;
    
    public TipInfo tipInfoFatal;//似乎没有语言表
    public TipInfo tipInfoOrgan;

    //非支线章节使用:
    bool isShiYongBaLaiLu;//使用分身
    bool isInShiYong;
    int shiyongIndex; // 0贝利亚 1布鲁席尔

    void Start()
    {
        #region 初始化UI个数量
        //手表
        hasWatch = false;
        gObjWatch.SetActive(false);
        if (DataManager.Instance.selectChapterI >= 0)
        {
            var tmLimit = LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals.Where(q => q.chapterGoalType == ChapterGoalType.TimeLimit).Select(q => q.limitTm);
            if (tmLimit.Count() > 0)
            {
                hasWatch = true;
                gObjWatch.SetActive(true);
                gObjWatchRed.SetActive(false);
                totalTime = tmLimit.FirstOrDefault();
            }
        }


        //checkpointI  == -1 表示无尽层  ||  -2 表示错误判定
        //checkpointI  >=0   表示剧情层
        if (DataManager.Instance.selectChapterI < 0)
        {
            GetComponent<BtnControlGame>().btnPause.gameObject.SetActive(false);
        }
        //准备剧情
        bool isHaveStory = StoryDialogMgr.self.beShowDialog(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterStart) != null;
        HideAllUI(isHaveStory);
        if (!isHaveStory)
        {
            if (DataManager.Instance.controlKind == 0)//刚进来为初始情况 0：没有点击两种开关  1：正向开关   2：反向开关
            {
                DataManager.Instance.controlKind = 1;
                UIManager.mInstance.OpenUI(EnumUIType.PanelChangeMode);
            }
        }
        else
        {
            Canvas3DManager.Instance.ChangeCamera(2);
            PanelDialog.self.Init(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterStart);
        }

        goMonstHp.SetActive(false);

        isRevive = false;
        tfPause.gameObject.SetActive(false);
        tfExit.gameObject.SetActive(false);


        UpdatePoint();
        SoundManager.self.PlayBgAudioClip();

        normalAlarm.SetActive(false);
        bossAlarm.SetActive(false);
        StartCoroutine(MoveNormalAlarm());

        isOpenAlert = false;

        if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1)
        {
            controlPad[0].SetActive(true);
            controlPad[1].SetActive(false);
        }
        else if (DataManager.Instance.controlKind == 2)
        {
            controlPad[0].SetActive(false);
            controlPad[1].SetActive(true);
        }

        //技能
        isHasPet = true;
        if (DataManager.Instance.curPetI < 0 || (bool)!DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            isHasPet = false;
        }

        DataManager.Instance.curReviveNum = 0;
        DataManager.Instance.gameStartTm = Time.time;
        DataManager.Instance.coinsGetInGame = 0;
        DataManager.Instance.isFirstHurt = true;
        DataManager.Instance.isFirstQte = true;
        DataManager.Instance.isFirstPetSkill = true;
        DataManager.Instance.isFirstChangePet = false;
        noEnemyTime = 0;
        isCanSetDeadTeach = false;
        isCheckPetSkill = false;
        isCheckChangePet = false;
        isCheckAttack = false;
        isCheckSkill0 = false;
        UpdateDisplay();
        if (!DataManager.Instance.isPlaySkill2[DataManager.Instance.curPlayerI])
        {
            objSkill[1].SetActive(false);
        }
        DataManager.Instance.hadPassChapter = false;
        #endregion
    }

    void SetPetHead()
    {
        if (isHasPet)
        {
            imgHeadPet[0].sprite = spPet[DataManager.Instance.curPetI];
            imgHeadPet[1].sprite = spPet[DataManager.Instance.curPetI];
        }
        else
        {
            imgHeadPet[0].sprite = spPet[4];
            imgHeadPet[1].sprite = spPet[4];
        }
    }

    void OnEnable()
    {
        InitChangePet();
        UIManager.mInstance.PanelAction.Add(() =>
        {
            OnClickPause();
        });
    }

    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
        UIStart.instance.UICamera.depth = 2;
    }
    #region 点击事件
    IEnumerator MoveNormalAlarm()
    {
        yield return new WaitForSeconds(0.1f);
        normalAlarm.SetActive(false);
        normalAlarm.SetActive(true);
        textNormalAlarm.text = GetGoal();
        normalAlarm.transform.position += new Vector3(-30, 0, 0);
        normalAlarm.transform.DOMove(normalAlarm.transform.position + new Vector3(30, 0, 0), 0.5f);
        yield return new WaitForSeconds(2.5f);
        normalAlarm.SetActive(false);
    }

    void Update()
    {
        if (Version.mInstance.hadFilishComein && !isInShiYong)
        {
            if (!LevelManger.Instance.CurIsUsePet)
            {
                if (!DataManager.Instance.isPlaySkill2[DataManager.Instance.curPlayerI])
                {
                    if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level >= 3)
                    {
                        if (aniSkill2.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                        {
                            aniSkill2.enabled = false;
                            DataManager.Instance.isPlaySkill2[DataManager.Instance.curPlayerI] = true;
                            DataManager.Instance.SetSaveData();
                            objSkill2Around.SetActive(false);
                        }
                        else if (!hasSetSkill2True)
                        {
                            objSkill[1].SetActive(false);
                            Tool.SetCoroutine(this, () =>
                            {
                                objSkill2Around.SetActive(true);
                                aniSkill2.enabled = true;
                                objSkill[1].SetActive(true);
                            }, 2.5f);
                            hasSetSkill2True = true;
                        }
                    }
                }
            }
        }
        ReduceCD();
        UpdatePoint();
        CheckQtePre();
        CheckQteAttack();
        UdateQTERun();
        if(LevelManger.Instance.isPetDead)
        {
            btnBigPet.GetComponent<Image>().color = Color.gray;
            btnSmallPet.GetComponent<Image>().color = Color.gray;
        }
       
        for (int i = 0; i < 3; i++)
        {
            if (!LevelManger.Instance.CurIsUsePet)
            {
                if (Player.Instance.skills[i] != null)
                {
                    imgSkillCD[i].fillAmount = Player.Instance.skills[i].MidSkill.skillCd != 0 ? skillCD[i] / Player.Instance.skills[i].MidSkill.skillCd : 0;
                }
            }
            else
            {
                if (i != 2)
                {
                    if (Player.Instance.skills[i] != null)
                    {
                        imgSkillCD[i].fillAmount = Player.Instance.skills[i].MidSkill.skillCd != 0 ? skillPetCD[i] / Player.Instance.skills[i].MidSkill.skillCd : 0;
                    }
                }
            }
        }
        UpdateRedAlert();
        UpdateEnergyBar();
        UpdateBuff();
        NoEnemy();
        UpdateTutorial();
        CheckEndCG();
        UpdateWatch();
        UpdateReviveBtn();
        if (isCheckPetSkill && Player.Instance.isCanBeInterrupt())
        {
            SetPetSkillTeach();
        }
        if (isCheckAttack && Player.Instance.isCanBeInterrupt())
        {
            isCheckAttack = false;
            DataManager.Instance.SetStartTeach(tutorialAttack);
        }
        if (isCheckSkill0 && Player.Instance.isCanBeInterrupt())
        {
            isCheckSkill0 = false;
            GetComponent<BtnControlGame>().btnSkill[0].gameObject.SetActive(true);
            DataManager.Instance.SetStartTeach(tutorialSkill0);
        }
        if (isCheckChangePet && Player.Instance.isCanBeInterrupt())
        {
            SetChangePetTeach();
        }
    }

    public void OnClickAutomatic()
    {
    }

    public void OnClickSkill(int i)
    {
        if (DataManager.Instance.savePassChapterI < 0)
        {
            if (UIManager.mInstance.GetUIObject(EnumUIType.PanelTutorial) != null)
            {
                DataManager.Instance.SetEndTeach();
            }
           
        }
        if (DataManager.Instance.savePassChapterI == 0)
        {
            if (UIManager.mInstance.GetUIObject(EnumUIType.PanelTutorial) != null)
            {
                DataManager.Instance.SetEndTeach();
                DataManager.Instance._savePets[DataManager.Instance.curPetI < 0 ? 0 : DataManager.Instance.curPetI].petLevel = 10;
                SceneManager.Instance.InstatiatePet();
            }
        }
        if (LevelManger.Instance.CurIsUsePet)
        {
            if (skillPetCD[i] <= 0 && Player.Instance && Player.Instance.SetSkill(i))
            {
                skillPetCD[i] = Player.Instance.skills[i].MidSkill.skillCd;
            }
        }
        else
        {
            if (DataManager.Instance.savePassChapterI == 0 && i == 2 && !DataManager.Instance.isHavePet())
            {
                if (DataManager.Instance.isFirstPetSkill)
                {
                    DataManager.Instance.isFirstPetSkill = false;
                    if (Player.Instance && Player.Instance.SetSkill(i))
                    {
                        skillCD[i] = Player.Instance.skills[i].MidSkill.skillCd;
                    }
                }
                else if (skillCD[i] <= 0)
                {
                    if (!DataManager.Instance._savePets[0].isHave)
                    {
                        return;
                    }
                    if (Player.Instance && Player.Instance.SetSkill(i))
                    {
                        skillCD[i] = Player.Instance.skills[i].MidSkill.skillCd;
                    }
                }
            }
            else
            {
                if (skillCD[i] <= 0 && Player.Instance && Player.Instance.SetSkill(i))
                {
                    skillCD[i] = Player.Instance.skills[i].MidSkill.skillCd;
                }
            }
        }
    }

    public void OnClickJump()
    {
        if (Player.Instance)
        {
            Player.Instance.SetJump();
        }
    }

    public void OnClickKO()
    {
        if (Player.Instance.BeCanUseFatalSkill())
        {
            AllPressUp();
            SceneManager.Instance.setFatalSkill();
        }
    }

    public void KOWord()
    {
        UIStart.instance.UICamera.depth = 20;
        HideAllUI(true);
        Tool.SetCoroutine(this, () =>
        {
            // 3.5f为动画时长
            if (koWordDelayTime <= 3.5f)
            {
                if (isInShiYong) effectKO[shiyongIndex].SetActive(true); 
                else effectKO[DataManager.Instance.curPlayerI].SetActive(true);
            }
        }, koWordDelayTime);
    }

    public void HideKoWorld()
    {
        for (int j = 0; j < effectKO.Length; j++)
        {
            if (effectKO[j] != null)
            {
                effectKO[j].SetActive(false);
            }
        }
        UIStart.instance.UICamera.depth = 2;
        HideAllUI(false);
    }

    public void OnClickSwitchRole()
    {
        if (DataManager.Instance.savePassChapterI == 0 && !DataManager.Instance.isHavePet())
        {
            if (DataManager.Instance.isFirstChangePet)
            {
                if (!isTeachChangePet)
                {
                    isTeachChangePet = true;
                    DataManager.Instance.SetEndTeach();
                    SetChangePlayer(true);
                }
                else
                {
                    if (!LevelManger.Instance.CurIsUsePet)
                    {
                        if (!DataManager.Instance._savePets[0].isHave)
                        {
                            return;
                        }
                        else
                        {
                            SetChangePlayer(true);
                        }
                    }
                    else
                    {
                        SetChangePlayer(true);
                    }
                }
            }
        }
        else
        {
            SetChangePlayer(true);
        }
    }

    public void OnClickSwitchPad()
    {
        if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1)
        {
            DataManager.Instance.controlKind = 2;
            controlPad[0].SetActive(false);
            controlPad[1].SetActive(true);
        }
        else if (DataManager.Instance.controlKind == 2)
        {
            DataManager.Instance.controlKind = 1;
            controlPad[0].SetActive(true);
            controlPad[1].SetActive(false);
        }
    }

    public void OnClickBuff(int i)
    {
        imgBuff[i].gameObject.SetActive(true);
        isInClickBuff = true;
    }

    void UpdateBuff()
    {
        if (!isInClickBuff)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            foreach (Image img in imgBuff)
            {
                img.gameObject.SetActive(false);
            }
            isInClickBuff = false;
        }
    }

    public void OnClickSky(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Vector2 point = new Vector2();
        point.x = eventData.position.x / Screen.width * 960 - rtSky.anchoredPosition.x;
        point.y = eventData.position.y / Screen.width * 960 - rtSky.anchoredPosition.y;

        int i = 0;
        foreach (GameObject obj in effectClick)
        {
            obj.SetActive(false);
        }
        if (DataManager.Instance.curPlayerI == 0 || DataManager.Instance.curPlayerI == 4)
        {
            i = 0;
        }
        else if (DataManager.Instance.curPlayerI == 2 || DataManager.Instance.curPlayerI == 3)
        {
            if (UnityEngine.Random.Range(0, 1f) > 0.5)
            {
                i = 1;
            }
            else
            {
                i = 2;
            }
        }
        effectClick[i].transform.localPosition = new Vector3(point.x, point.y, 0);
        effectClick[i].SetActive(true);
        damage.transform.localPosition = new Vector3(point.x, point.y, 0);
        if (beQTE)
        {
            if (DataManager.Instance.savePassChapterI < 1)
            {
                DataManager.Instance.SetEndTeach();
            }
            clickNum++;
            Player.Instance.SetAttackQTEBoss();
            lastClickScreenTm = Time.time;
        }

    }

    public void OnClickUpgrade()
    {
        if (isCanSetDeadTeach)
        {
            DataManager.Instance.SetEndTeach();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.level);
        UIManager.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
        TimeScale.SetPause(true);
    }

    void InitChangePet()
    {
        if (DataManager.Instance.curPetI < 0)
        {
            return;
        }
        SpecialDo();
        if ((int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel >= changeLevel[1])
        {
            changeTimes = 3;
            changeTotalTimes = 3;

            foreach (Image img in imgChangeTimes)
            {
                img.sprite = spChangeTimes[2];
            }

            foreach (Image img in imgChangeTotalTimes)
            {
                img.sprite = spChangeTotalTimes[2];
            }
        }
        else if ((int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel >= changeLevel[0])
        {
            changeTimes = 2;
            changeTotalTimes = 2;
            foreach (Image img in imgChangeTimes)
            {
                img.sprite = spChangeTimes[1];
            }
            foreach (Image img in imgChangeTotalTimes)
            {
                img.sprite = spChangeTotalTimes[1];
            }
        }
        else
        {
            changeTimes = 1;
            changeTotalTimes = 1;
            foreach (Image img in imgChangeTimes)
            {
                img.sprite = spChangeTimes[0];
            }
            foreach (Image img in imgChangeTotalTimes)
            {
                img.sprite = spChangeTotalTimes[0];
            }
        }

        petStayTime = petLevelStarTime.Where(q => q.level <= (int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel).OrderByDescending(c => c.level).FirstOrDefault().time;
    }

    public void SetChangePlayer(bool isHaveChangeCD)
    {
        if (!isHasPet)
        {
            return;
        }
        //********************************顺序不能乱
        if (isHaveChangeCD && !LevelManger.Instance.CurIsUsePet && changeTimes == 0)
        {
            return;
        }

        AllPressUp();
        if (!LevelManger.Instance.CurIsUsePet)
        {
            if(Player.Instance.isCanChangePlayer())
            { 
                Pet.Instance.SetBodyTFShow(false);
                effectCallPet.SetActive(true);
                TimeScale.SetPause(true);
                gObjPetCard.texture = gObjPetCardTexture[DataManager.Instance.curPetI];
                Tool.SetCoroutine(this, () =>
                {
                    SoundManager.self.SetEffectAC(SoundManager.self.ef_switch[DataManager.Instance.curPetI]);
                }, 1f, true);
                Tool.SetCoroutine(this, SetChangePlayerMiddle, switchingTime, true);
            }
        }
        else
        {
            SetChangePlayerTail();
        }
    }

    void SetChangePlayerMiddle()
    {
        effectCallPet.SetActive(false);
        TimeScale.SetPause(false);

        SetChangePlayerTail();
    }

    void SetChangePlayerTail()
    {
        if (SceneManager.Instance.ChangePlayerOrPet())
        {
            if (!LevelManger.Instance.CurIsUsePet)
            {
                xuetiao.SetActive(true);
                timeBar.SetActive(false);
                btnBigAoteman.gameObject.SetActive(true);
                btnBigPet.gameObject.SetActive(false);
                btnSmallAoteman.gameObject.SetActive(false);
                btnSmallPet.gameObject.SetActive(true);
                petCurStayTime = 0;
            }
            else
            {
                xuetiao.SetActive(false);
                timeBar.SetActive (true);
                btnBigAoteman.gameObject.SetActive(false);
                btnBigPet.gameObject.SetActive(true);
                btnSmallAoteman.gameObject.SetActive(true);
                btnSmallPet.gameObject.SetActive(false);
                petCurStayTime = petStayTime;
                if (isShiYongBaLaiLu)
                {
                    petCurStayTime = int.MaxValue;
                }
                if (DataManager.Instance.isFirstChangePet)
                {
                    petCurStayTime = int.MaxValue;
                }
                if (isNoConsumeSwitchTime)
                {
                    isNoConsumeSwitchTime = false;
                }
                else
                {
                    changeTimes--;
                }
                imgPetTimes[0].fillAmount = 1.0f * changeTimes / changeTotalTimes;
                imgPetTimes[1].fillAmount = 1.0f * changeTimes / changeTotalTimes;
            }

            UpdateDisplay();
        }
    
        if (LevelManger.Instance.CurIsUsePet)
        {
            gObjKO.SetActive(false);
        }
        else
        {
            gObjKO.SetActive(true);
        }
    }

    public void OnClickPause()
    {
        Player curPlayer;
        if (LevelManger.Instance.CurIsUsePet)
        {
            curPlayer = SceneManager.Instance.nowPlayer;
        }
        else
        {
            curPlayer = Player.Instance;
        }
        if (curPlayer.stateType == PlayerStateType.Skill)
        {
            return;
        }
        PauseGame();
    }

    void PauseGame()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfPause.gameObject.SetActive(true);
        tfExit.gameObject.SetActive(false);
        UIManager.mInstance.PanelAction.Add(() =>
        {
            OnClickPauseContinue();
        });
        LSDKManager.Instance.sdkInstance.OnGamePause();
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelTutorial) == null)
        {
            DataManager.Instance.OpenScreenAdvertisement(2);
        }
        TimeScale.SetPause(true);
    }

    public void OnClickForward()//正向
    {
        DataManager.Instance.controlKind = 1;
        DataManager.Instance.SetSaveData();
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }

    public void OnClickCross()//反向
    {
        DataManager.Instance.controlKind = 2;
        DataManager.Instance.SetSaveData();
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }

    public void OnClickPauseContinue()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfPause.gameObject.SetActive(false);
        tfExit.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    public void OnClickPauseExit()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfPause.gameObject.SetActive(false);
        tfExit.gameObject.SetActive(true);
    }

    public void OnClickExitGiveUp()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfExit.gameObject.SetActive(false);
        TimeScale.SetPause(false);
    }

    public void OnClickExitSure()
    {
        isClickExit = true;
        TimeScale.SetPause(false);

        LevelManger.Instance.isGameOver = true;
        if (DataManager.Instance.curPetI >= 0 && (bool)!DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            DataManager.Instance.curPetI = 0;
        }
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = 1;
        }
        else
        {
            if (SceneManager.Instance.isShiYongX)
            {
                DataManager.Instance._savePlayers[4].level = SceneManager.Instance.OriOuBuLevel;
            }
        }

        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        GameManager.Instance.gamestate = GameState.Failed;
        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        UIManager.mInstance.OpenUI(EnumUIType.PanelLoading);
        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        yield return StartCoroutine(UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        UIManager.mInstance.CloseUI(EnumUIType.PanelLoading);
        UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
        UIManager.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
    }

    public void OnClickRevive()
    {
        if (isCanSetDeadTeach)
        {
            isCanSetDeadTeach = false;
            DataManager.Instance.isNoDead = false;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.SetEndTeach();
            HideAllUI(false);
            tfRevive.gameObject.SetActive(false);
            isRevive = true;
            Player.Instance.SetRelive();
            SoundManager.self.SetEffectAC(SoundManager.self.ef_revive);
            RefreshSkillCd();
            DataManager.Instance.curReviveNum += 1;
        }
        else
        {
            if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= reviveTime * 100)
            {
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, reviveTime * 100, DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI));
                HideAllUI(false);
                tfRevive.gameObject.SetActive(false);
                isRevive = true;
                Player.Instance.SetRelive();
                SoundManager.self.SetEffectAC(SoundManager.self.ef_revive);
                if (reviveTime < 3)
                {
                    reviveTime++;
                }
                RefreshSkillCd();
                DataManager.Instance.curReviveNum += 1;
            }
            else
            {
                if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count < reviveTime * 100)
                {
                    Action actionUI = new Action(() =>
                    {
                        if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= reviveTime * 100)
                        {
                            Payment.Instance.UseItem(ItemIdEnum.ZuanShi, reviveTime * 100, DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI));
                            HideAllUI(false);
                            tfRevive.gameObject.SetActive(false);
                            isRevive = true;
                            Player.Instance.SetRelive();
                            SoundManager.self.SetEffectAC(SoundManager.self.ef_revive);
                            if (reviveTime < 3)
                            {
                                reviveTime++;
                            }
                            RefreshSkillCd();
                            DataManager.Instance.curReviveNum += 1;
                        }
                    });
                    UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(
                        3, reviveTime * 100 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, actionUI);
                }
            }

        }
        UpdateDisplay ();
        Logment.Instance.SetPageLog(false, "战斗界面", "立即复活", UIManager.mInstance.beforePanelName);
    }

    public void ChargingBeforeDead()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.ef_dead);
        if (DataManager.Instance.selectChapterI == 6)
        {
            var gKeyLevel = DataManager.Instance._savePlayers[3];
            var gCurLevel = DataManager.Instance.savePassChapterI;
            if (!gKeyLevel.isHave && gCurLevel < 6)
            {
                ChangePlayer(3);
                LevelManger.Instance.NoticeEnemy(false);
                LevelManger.Instance.SetStopAnimator(false);
                GameManager.Instance.gamestate = GameState.GameRun;
                return;
            }
        }
        isRevive = false;
        AllPressUp();
        HideAllUI(true);
        Dead();
    }

    public void Dead()
    {
        tfRevive.gameObject.SetActive(true);
        for (int i = 0; i < 9; i++)
        {
            countDown[i].gameObject.SetActive(false);
        }
        if ((bool)DataManager.Instance.isNoDead && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave && (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            isCanSetDeadTeach = true;
        }
        SoundManager.self.SetPlayBgAC(false);
        StartCoroutine(StartCoutine());
        StartCoroutine(RedAlert2());
        if (isCanSetDeadTeach)
        {
            DataManager.Instance.SetStartTeach(tutorialReviveUpgrade);
            textRevive.text = LanguageManager.instance.GetString("本次复活免费");
        }
        else
        {
            textRevive.text = string.Format(LanguageManager.instance.GetString("{0}钻石复活"), reviveTime * 100);
        }
    }

    void UpdateReviveBtn()
    {
        if (tfRevive.gameObject.activeInHierarchy)
        {
            if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
            {
                objDeadUpgrade.SetActive(true);
            }
            else
            {
                objDeadUpgrade.SetActive(false);
            }
        }
    }

    IEnumerator StartCoutine()
    {
        for (int timer = 10; timer > 1; timer--)
        {
            if (timer <= 9)
            {
                countDown[timer].gameObject.SetActive(false);
                countDown[timer - 1].gameObject.SetActive(true);
            }
            else
            {
                countDown[timer - 1].gameObject.SetActive(true);
            }
            if (!isRevive)
            {
                SoundManager.self.SetEffectAC(SoundManager.self.revive);
            }
            if (isRevive)
            {
                timer = 1;
            }
            yield return new WaitForSeconds(1f);
        }
        SoundManager.self.SetPlayBgAC(true);
        if (!isRevive)
        {
            GameManager.Instance.gamestate = GameState.Failed;
            UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
            UIManager.mInstance.OpenUI(EnumUIType.PanelFailure);
        }
    }

    void UpdatePoint()
    {
        if (petCurStayTime <= 0)
        {
            petCurStayTime = 0;

            if (LevelManger.Instance.CurIsUsePet)
            {
                if (Player.Instance.isCanChangePlayer())
                {
                    SetChangePlayer(true);
                }
            }
        }
        else
        {
            if (Version.mInstance.hadFilishComein)
            {
                petCurStayTime -= Time.deltaTime;
            }
            if (petCurStayTime <= 0)
            {
                if (Player.Instance.isCanChangePlayer())
                {
                    SetChangePlayer(true);
                }
            }
        }
        if (LevelManger.Instance.CurIsUsePet)
        {
            imgPetTime.fillAmount = petCurStayTime / petStayTime;
            Tool.SetLocalPositionX(tfPetTimeEffect, petCurStayTime / petStayTime * 231 - 87.3f);
            textCountDown.text = string.Format("{0}{1}:{2}{3}.{4}{5}", (int)petCurStayTime / 600, (int)petCurStayTime % 600 / 60, (int)petCurStayTime % 60 / 10, (int)petCurStayTime % 60 % 10,
                (int)((petCurStayTime - (int)petCurStayTime) * 10)
                , (int)(((petCurStayTime - (int)petCurStayTime) * 100) % 10));

            if (isShiYongBaLaiLu && textCountDown.gameObject.activeSelf)
            {
                textCountDown.gameObject.SetActive(false);
            }
            if (DataManager.Instance.isFirstChangePet && textCountDown.gameObject.activeSelf)
            {
                textCountDown.gameObject.SetActive(false);
            }
        }
        else
        {
            imgHp.fillAmount = Player.Instance.curHp / Player.Instance.HP;
        }

        textKO.text = string.Format("{0}%", LevelManger.Instance.CurDodgeRate <= 100 ? LevelManger.Instance.CurDodgeRate : 100);
        imgKO.fillAmount = LevelManger.Instance.CurDodgeRate / 100;

        if (Player.Instance.BeCanUseFatalSkill())
        {
            if (!DataManager.Instance.isSetFatal)
            {
                DataManager.Instance.isSetFatal = true;
                DataManager.Instance.SetSaveData();
                DataManager.Instance.ShowFinger(tipInfoFatal);
            }
            if (isInShiYong)
            {
                effectBtnKO[shiyongIndex].SetActive(true);
            }
            else
            {
                effectBtnKO[DataManager.Instance.curPlayerI].SetActive(true); 
            }
        }
        else
        {
            foreach (GameObject effect in effectBtnKO)
            {
                effect.SetActive(false);
            }
        }
        if (LevelManger.Instance.CurIsUsePet)
        {
            if (DataManager.Instance.curPetI >= 0)
            {
                textHeroName.text = string.Format("{0}  " + LanguageManager.instance.GetString("等级") + ":{1}", ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].name, DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel);
            }
        }
        else if (!isInShiYong)
        {
            textHeroName.text = string.Format("{0}  " + LanguageManager.instance.GetString("等级") + ":{1}", ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name.Replace("奥特曼", string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"), string.Empty)
                   , DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        }

        if (GameManager.Instance.gamestate == GameState.Win)
        {
            goMonstHp.SetActive(false);
            gObjGameMap.SetActive(false);
        }
    }

    public void UpdateMonsterHp(bool isExist, float monsterCurHp, float monsterMaxHp, EnemyType enemyType)
    {
        if (isExist)
        {
            if (!goMonstHp.activeSelf && monsterCurHp > 0)
            {
                textMonsterName.text = LevelManger.Instance.EnemyName(enemyType);
                switch (enemyType)
                {
                    case EnemyType.BeiLiYa:
                        imgMonst.sprite = spMonst[2];
                        break;
                    case EnemyType.QiJieLa:
                        imgMonst.sprite = spMonst[0];
                        break;
                    case EnemyType.DiSiMeng:
                        imgMonst.sprite = spMonst[4];
                        break;
                    case EnemyType.BaErTang:
                        imgMonst.sprite = spMonst[3];
                        break;
                    case EnemyType.GeErZanBoss:
                        imgMonst.sprite = spMonst[1];
                        break;
                    case EnemyType.LandCloseEnemyBoss:
                        imgMonst.sprite = spMonst[6];
                        break;
                    case EnemyType.GuiLianGuiBoss:
                        imgMonst.sprite = spMonst[5];
                        break;
                }
                this.monsterMaxHp = monsterMaxHp;
                mBloodBar.Init(monsterMaxHp, enemyType);
                this.monsterCurHp = monsterCurHp;
            }
            goMonstHp.SetActive(true);

            if (this.monsterCurHp != monsterCurHp)
            {
                mBloodBar.GetHurt(this.monsterCurHp - monsterCurHp);
            }
            this.monsterCurHp = monsterCurHp;
            if (monsterCurHp <= 0)
            {
                goMonstHp.SetActive(false);
                gObjGameMap.SetActive(true);
            }
            else
            {
                goMonstHp.SetActive(true);
                gObjGameMap.SetActive(false);
            }
        }
        else
        {
            goMonstHp.SetActive(false);
            gObjGameMap.SetActive(true);
        }
    }

    void UpdateRedAlert()
    {
        if (redPercent > 100)
        {
            redPercent = 100;
        }
        if (redPercent < 0)
        {
            redPercent = 0;
        }
        if (Player.Instance.curHp / Player.Instance.HP < redPercent / 100.0f)
        {
            if (!isOpenAlert)
            {
                isOpenAlert = true;
                StartCoroutine(RedAlert());
            }

        }
        else
        {

            isOpenAlert = false;
        }
    }

    IEnumerator RedAlert()
    {
        while (isOpenAlert && GameManager.Instance.gamestate != GameState.Failed && isRevive)
        {
            while (imgRed.GetComponent<CanvasGroup>().alpha < 1)
            {
                imgRed.GetComponent<CanvasGroup>().alpha += Time.deltaTime * flashSpeed;
                yield return null;
            }
            while (imgRed.GetComponent<CanvasGroup>().alpha > 0)
            {
                imgRed.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * flashSpeed;
                yield return null;
            }
        }
    }

    IEnumerator RedAlert2()
    {
        imgRed.GetComponent<CanvasGroup>().alpha = 1;
        while (!isRevive)
        {
            while (imgRed.GetComponent<CanvasGroup>().alpha < 1)
            {
                imgRed.GetComponent<CanvasGroup>().alpha += Time.deltaTime * 2;
                yield return null;
            }
            while (imgRed.GetComponent<CanvasGroup>().alpha > 0)
            {
                imgRed.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 2;
                yield return null;
            }
        }
    }

    void UpdateEnergyBar()
    {
        if (imgEnergyBar.fillAmount < 1)
        {
            if (energyReturn && energyBarTime > 0)
            {
                energyUncountTime += addBarPersent * Time.deltaTime;
            }
            else
            {
                imgEnergyBar.fillAmount += addBarPersent * Time.deltaTime;
            }
        }
        else
        {
            imgEnergyBar.fillAmount = 1;
        }
        if (energyBarTime > 0)
        {
            energyBarTime -= Time.deltaTime;
            Transform tfPlayer = Player.Instance.curTransform;
            if (Camera.main != null)
            {
                Vector3 v3 = Camera.main.WorldToScreenPoint(tfPlayer.position + new Vector3(0, Player.Instance.GetComponent<CharacterController>().height - 1, 0));
                v3 = CameraManager.Instance.UICamera.ScreenToWorldPoint(v3);
                v3.z = 1;
                gObjEnergyBar.transform.position = v3;
            }

            if (energyBarTime <= 0.5f && (energyBarTime + Time.deltaTime) > 0.5f)
            {
                StartCoroutine(FadeOut());
            }
        }
        else
        {
            if ((energyBarTime + Time.deltaTime) > 0)
            {
                imgEnergyBar.fillAmount += energyUncountTime;
                energyUncountTime = 0;
            }

            energyBarTime = 0;
            gObjEnergyBar.gameObject.SetActive(false);
        }
    }

    public bool isEnergyEnough()
    {
        gObjEnergyBar.gameObject.SetActive(true);
        energyBarTime = 2f;
        StartCoroutine(FadeIn());

        Transform tfPlayer = Player.Instance.curTransform;
        if (Camera.main != null)
        {
            Vector3 v3 = Camera.main.WorldToScreenPoint(tfPlayer.position + new Vector3(0, Player.Instance.GetComponent<CharacterController>().height - 3, 0));
            v3 = CameraManager.Instance.UICamera.ScreenToWorldPoint(v3);
            v3.z = 1;
            gObjEnergyBar.transform.position = v3;
        }
        energyReturn = false;
        if (imgEnergyBar.fillAmount < consumePersent)
        {
            return false;
        }
        else
        {
            imgEnergyBar.fillAmount -= consumePersent;
            energyReturn = true;
            return true;
        }
    }

    IEnumerator FadeIn()
    {
        while (gObjEnergyBar.GetComponent<CanvasGroup>().alpha < 1)
        {
            gObjEnergyBar.GetComponent<CanvasGroup>().alpha += Time.deltaTime * 2;
            yield return null;
        }
        gObjEnergyBar.GetComponent<CanvasGroup>().alpha = 1;
    }

    IEnumerator FadeOut()
    {
        gObjEnergyBar.GetComponent<CanvasGroup>().alpha = 1;
        while (gObjEnergyBar.GetComponent<CanvasGroup>().alpha > 0)
        {
            gObjEnergyBar.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 2;
            yield return null;
        }
        gObjEnergyBar.GetComponent<CanvasGroup>().alpha = 0;
    }

    public void AllPressUp()
    {
        GetComponent<BtnControlGame>().OnClickButtonUp();
        controlPad[0].GetComponent<Joy2>().isClickLeft = false;
        controlPad[0].GetComponent<Joy2>().isClickRight = false;
        controlPad[1].GetComponent<Joystick>().isClick = false;
        controlPad[1].GetComponent<Joystick>().controlcenter.anchoredPosition = Vector2.zero;
        Player.Instance.isRun = false;
        Player.Instance.CurSpeedZ = 0;
        Player.Instance.SetMoveControlDir(false, false);
    }

    void UpdateDisplay()
    {
        if (isInShiYong)
        {
            UpdateDisplay2(shiyongIndex, 5);
            return;
        }
        textHeroName.text = string.Format("{0}  " + LanguageManager.instance.GetString("等级") + ":{1}", ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name.Replace("奥特曼", string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"), string.Empty)
                , DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        imgHeadAtm[0].sprite = spAoteman[DataManager.Instance.curPlayerI];
        imgHeadAtm[1].sprite = spAoteman[DataManager.Instance.curPlayerI];
        SetPetHead();
        ChangeSkillImg();
    }

    void UpdateWatch()
    {
        if (!hasWatch)
        {
            return;
        }
        float tempUseTm = totalTime - LevelManger.Instance.curLevelUsedTm;
        if (tempUseTm <= 20)
        {
            gObjWatchRed.SetActive(true);
            textWatch.color = Color.red;
        }
        else
        {
            gObjWatchRed.SetActive(false);
        }
        if (tempUseTm <= 0)
        {
            tempUseTm = 0;
            gObjWatch.SetActive(false);
        }
        textWatch.text = string.Format("{0}{1}:{2}{3}", (int)tempUseTm / 600, (int)tempUseTm / 60 % 10, (int)tempUseTm / 10 % 6, (int)tempUseTm % 10);
    }

    void CheckQtePre()
    {

    }

    void CheckQteAttack()
    {
        if (beQTE)
        {
            Player.Instance.SetQTEAniSpeed(-reduce * Time.deltaTime, true);
            if (Time.time - lastClickTm >= 1)
            {
                lastClickTm = Time.time;
                float addSpeed = GetSpeedAdd();
                clickNum = 0;
                Player.Instance.SetQTEAniSpeed(addSpeed, false);
            }
        }
    }

    float GetSpeedAdd()//只是看概率
    {
        float addSpeed = 0;
        for (int i = 0; i < shouGans.Length; i++)
        {
            if (clickNum >= shouGans[i].clickNum && (i + 1 >= shouGans.Length || clickNum < shouGans[i + 1].clickNum))
            {
                addSpeed = shouGans[i].addSpeed;
                break;
            }
        }
        return addSpeed;
    }

    public void BeforeSetQte()
    {
        Tool.SetCoroutine(this, () =>
        {
            SetQte();
        }, 0.6f, true);
    }

    public void SetQte()
    {
        if (beQTE)
        {
            return;
        }
        TimeScale.SetPause(false);
        curQTETm = 0;
        beQTE = true;
        curQteStayTime = 0;
        curIntervialQTETm = 0;
        lastClickTm = Time.time;
        btnQte.SetActive(false);
        qteTips.SetActive(false);
        RemoveQteBtns();
        foreach (GameObject obj in otherButton)
        {
            obj.SetActive(true);
        }

        UIStart.instance.UICamera.depth = 10;
        HideAllUI(true);
        if (Player.Instance)
        {
            Player.Instance.SetQTEStart(true);
        }
        DebugUtil.Info("开始QTE", true);
        gObjSpeedLine.SetActive(true);
        Tool.SetCoroutine(this, () =>
        {
            rtSky.gameObject.SetActive(true);
            if (DataManager.Instance.savePassChapterI < 0)
            {
                if (DataManager.Instance.isFirstQte)
                {
                    DataManager.Instance.isFirstQte = false;
                    DataManager.Instance.SetStartTeach(turorialQteAttack);
                }
            }
        }, QTEDelayCountTime, true);
    }

    float curQteStayTime;
    //开始QTE，点击 false 
    public void SetQte(bool isStart)
    {
        mBloodBar.imgMiddle.gameObject.SetActive(false);
        AllPressUp();
        if (isStart)
        {
            isQteFail = false;
            TimeScale.SetPause(true);
            UIStart.instance.UICamera.depth = 20;
            btnQte.SetActive(true);
            StartCoroutine(ChangeButton());
            qteTips.SetActive(true);
            foreach (GameObject obj in otherButton)
            {
                obj.SetActive(false);
            }
            curQteStayTime = qteStayTime;
        }
        else
        {
            SetQTEEnd();
        }
    }

    IEnumerator ChangeButton()
    {
        float changeTime = 0;
        float maxStartTime = qteButtonTime.Select(q => q.StartTime).Max();
        currentButton = new List<CurrentButton>();
        for (int i = 0; i < qteButtonTime.Length; i++)
        {
            qteButtonTime[i].id = i;
        }
        float curUnscaleTime = Time.unscaledTime;
        while (!isQteFail)
        {
            changeTime = Time.unscaledTime - curUnscaleTime;
            foreach (var item in qteButtonTime)
            {
                if (item.StartTime <= changeTime && item.StartTime + item.ContinueTime >= changeTime && currentButton.Where(q => q.id == item.id).Count() <= 0)
                {
                    bool isExist = true;
                    int count = 0;
                    float x = 0;
                    float y = 0;
                    do
                    {
                        UnityEngine.Random.seed = count * 2;
                        x = UnityEngine.Random.Range(tfQteArea.localPosition.x - (tfQteArea.sizeDelta.x / 2) + 54, tfQteArea.localPosition.x + (tfQteArea.sizeDelta.x / 2) - 54);
                        UnityEngine.Random.seed = count * 2 + 1;
                        y = UnityEngine.Random.Range(tfQteArea.localPosition.y - (tfQteArea.sizeDelta.y / 2) + 54, tfQteArea.localPosition.y + (tfQteArea.sizeDelta.y / 2) - 54);

                        foreach (var tempButton in currentButton.Where(q => q.hadClick == false).ToList())
                        {
                            isExist = false;
                            if (Mathf.Abs(tempButton.x - x) < 108)
                            {
                                break;
                            }
                            if (Mathf.Abs(tempButton.y - y) < 108)
                            {
                                break;
                            }
                            isExist = true;
                        }
                        count++;
                        if (count == 3000)
                        {
                            x = 0;
                            y = 0;
                            print(3000);
                        }
                    }
                    while (!isExist && count < 300);
                    ButtonQTE btnQTE = Instantiate(Resources.Load<ButtonQTE>("UI/ButtonQTE"));
                    btnQTE.transform.SetParent(tfQteArea);
                    btnQTE.transform.localScale = new Vector3(1, 1, 1);
                    btnQTE.transform.localPosition = new Vector3(x, y, 0);
                    btnQTE.SetInit(item.id, item.StartTime, item.ContinueTime);
                    //添加按钮！
                    CurrentButton temp = new CurrentButton();
                    temp.id = item.id;
                    temp.x = x;
                    temp.y = y;
                    temp.hadClick = false;
                    temp.btnObj = btnQTE.gameObject;
                    currentButton.Add(temp);
                    if (DataManager.Instance.savePassChapterI < 0)
                    {
                        if (DataManager.Instance.isFirstQte)
                        {
                            if (currentButton.Count == 1)
                            {
                                tutorialQteBtn0.TeachTF = btnQTE.transform;
                                DataManager.Instance.SetStartTeach(tutorialQteBtn0);
                            }
                            else if (currentButton.Count == 2)
                            {
                                tutorialQteBtn1.TeachTF = btnQTE.transform;
                            }
                        }
                    }
                }
            }
            if (DataManager.Instance.savePassChapterI < 0)
            {
                if (DataManager.Instance.isFirstQte && currentButton.Count == 2)//这两个是教学手动时间专用
                {
                    changeTime = maxStartTime + 1;
                }
            }
            yield return null;
            if (changeTime > maxStartTime)
            {
                break;
            }
        }
    }

    /// <summary>
    /// QTE失败
    /// </summary>
    public void QTEFail()
    {
        TimeScale.SetPause(false);
        btnQte.SetActive(false);
        RemoveQteBtns();
        qteTips.SetActive(false);
        qteFalseRect.gameObject.SetActive(true);
        foreach (GameObject obj in otherButton)
        {
            obj.SetActive(true);
        }
        isQteFail = true;
    }

    void RemoveQteBtns()
    {
        for (int i = 0; i < currentButton.Count; i++)
        {
            Destroy(currentButton[i].btnObj);
        }
        currentButton.Clear();
    }

    void UdateQTERun()
    {
        if (beQTE)
        {
            curQTETm += Time.deltaTime;
            if (curQTETm >= QTETime)
            {
                SetQTEEnd();
            }
            CheckClickScreen();
        }
    }

    void CheckClickScreen()
    {
        if (Time.time - lastClickScreenTm >= 2 && curQTETm >= 3 && UIManager.mInstance.GetUIObject(EnumUIType.PanelTutorial) == null)
        {
            qteClickTip.gameObject.SetActive(true);
        }
        else
        {
            if (qteClickTip.gameObject.activeSelf)
            {
                qteClickTip.gameObject.SetActive(false);
            }
        }
    }

    void SetQTEEnd()
    {
        curQTETm = 0;
        beQTE = false;
        if (Player.Instance)
        {
            Player.Instance.SetQTEStart(false);
        }
        UIStart.instance.UICamera.depth = 2;
        DebugUtil.Info("结束QTE", true);
        rtSky.gameObject.SetActive(false);
        gObjSpeedLine.SetActive(false);
        qteClickTip.gameObject.SetActive(false);
    }
    #endregion

    public void HideAllUI(bool isHideAll)
    {
        if (isHideAll)
        {
            AllPressUp();
            for (int i = 0; i < AllUI.Length; i++)
            {
                if (AllUI[i] != null)
                {
                    if (AllUI[i].activeSelf)
                    {
                        AllUI[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < AllUI.Length; i++)
            {
                if (AllUI[i] != null)
                {
                    AllUI[i].SetActive(true);
                }
            }
        }
    }

    public void BossAlarm()
    {
        StartCoroutine(StartBossAlarm());
    }

    IEnumerator StartBossAlarm()
    {
        bossAlarm.SetActive(false);
        bossAlarm.SetActive(true);
        yield return new WaitForSeconds(3);
        bossAlarm.SetActive(false);
    }

    void NoEnemy()
    {
        if (GameManager.Instance.gamestate == GameState.Win || GameManager.Instance.gamestate == GameState.Failed)
        {
            gObjGo.SetActive(false);
            return;
        }
        if (!gObjGo.activeInHierarchy)
        {
            if (LevelManger.Instance.LevelEnemys.Count == 0)
            {
                noEnemyTime += Time.deltaTime;
                if (noEnemyTime >= 3)
                {
                    gObjGo.SetActive(true);
                    noEnemyTime = 0;
                }
            }
            else
            {
                noEnemyTime = 0;
            }
        }
        else
        {
            if (LevelManger.Instance.LevelEnemys.Count > 0)
            {
                noEnemyTime = 0;
                gObjGo.SetActive(false);
            }
        }
    }


    public void BossName(EnemyType enemyType, float time, float hideTime)
    {
        UIStart.instance.UICamera.depth = 20;
        ginsengOn.SetActive(true);
        imgBackName.fillAmount = 0;
        foreach (GameObject obj in monsterName)
        {
            obj.SetActive(false);
        }
        StartCoroutine(BossNameProcess(enemyType, time, hideTime));
    }

    IEnumerator BossNameProcess(EnemyType enemyType, float time, float hideTime)
    {
        float speed = 2;
        while (imgBackName.fillAmount < 1)
        {
            imgBackName.fillAmount += Time.deltaTime * speed;
            yield return null;
        }

        switch (enemyType)
        {
            case EnemyType.DiSiMeng:
                monsterName[2].SetActive(true);
                break;
            case EnemyType.BaErTang:
                monsterName[0].SetActive(true);
                break;
            case EnemyType.GeErZanBoss:
                monsterName[3].SetActive(true);
                break;
            case EnemyType.LandCloseEnemyBoss:
            case EnemyType.GeLuGeLaiMu:
                monsterName[4].SetActive(true);
                break;
            case EnemyType.BeiLiYa:
                monsterName[1].SetActive(true);
                break;
            case EnemyType.QiJieLa:
                monsterName[5].SetActive(true);
                break;
            case EnemyType.GuiLianGuiBoss:
                monsterName[6].SetActive(true);
                break;
        }

        yield return new WaitForSeconds(hideTime);
        foreach (GameObject obj in monsterName)
        {
            obj.SetActive(false);
        }
        ginsengOn.SetActive(false);
        SoundManager.self.PlayBgAudioClip();
        HideAllUI(false);
        UIStart.instance.UICamera.depth = 2;
    }


    public void WinTips()
    {
        objWinTips.SetActive(true);
        Tool.SetCoroutine(this, () =>
        {
            objWinTips.SetActive(false);
        }, 2);
    }

    //防守战
    public void SetStruggleTip(bool isSet)
    {
        objStruggleTip.SetActive(isSet);
    }

    public void UpdateStruggle(float rate)
    {
        imgStruggleRate.fillAmount = rate;
    }

    void BackAoteman()
    {
        SetChangePlayer(true);
    }

    void ChangeSkillImg()
    {
        if (!LevelManger.Instance.CurIsUsePet)//此时主角肯定是奥特曼
        {
            for (int i = 0; i < 2; i++)
            {
                imgSkill[i].sprite = DataManager.Instance.playerSkillSprite[DataManager.Instance.curPlayerI].normalSkillSprites[i];
            }
            if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3)
            {
                objSkill[1].SetActive(false);
            }
            else
            {
                objSkill[1].SetActive(true);
            }

            if (isHasPet)
            {
                btnSkill3.gameObject.SetActive(true);
                imgSkill[2].sprite = DataManager.Instance.playerSkillSprite[DataManager.Instance.curPlayerI].petWithSkillSprite[DataManager.Instance.curPetI];
            }
            else
            {
                btnSkill3.gameObject.SetActive(false);
            }
        }
        else//此时主角肯定是小怪兽
        {
            for (int i = 0; i < 2; i++)
            {
                imgSkill[i].sprite = DataManager.Instance.petSkillSprite[DataManager.Instance.curPetI].normalSkillSprites[i];
            }
            objSkill[1].SetActive(true);
            btnSkill3.gameObject.SetActive(false);
        }
    }

    void ReduceCD()
    {
        for (int i = 0; i < 3; i++)
        {
            if (LevelManger.Instance.CurIsUsePet)
            {
                textSkillCD[i].text = (int)skillPetCD[i] != 0 ? ((int)skillPetCD[i]).ToString() : string.Empty;
            }
            else
            {
                textSkillCD[i].text = (int)skillCD[i] != 0 ? ((int)skillCD[i]).ToString() : string.Empty;
            }

            if (skillCD[i] <= 0)
            {
                skillCD[i] = 0;
            }
            else
            {
                skillCD[i] -= Time.deltaTime;
            }
            if (skillPetCD[i] <= 0)
            {
                skillPetCD[i] = 0;
            }
            else
            {
                skillPetCD[i] -= Time.deltaTime;
            }
        }
    }

    public string GetGoal()
    {
        string str = string.Empty;

        if (DataManager.Instance.selectChapterI < 0)//无尽狩猎，无目标
        {
            return str;
        }

        for (int i = 0; i < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            ChapterGoalType type = LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType;
            switch (type)
            {
                case ChapterGoalType.TimeLimit:
                    str += string.Format(LanguageManager.instance.GetString("{0}秒内通关"), (int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm);
                    break;
                case ChapterGoalType.EnemyMutiple:
                    str += LanguageManager.instance.GetString("击杀");
                    for (int j = 0; j < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; j++)
                    {
                        str += string.Concat(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enemyMount, LanguageManager.instance.GetString("只"), LevelManger.Instance.EnemyName(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enmeyType));
                    }
                    break;
                case ChapterGoalType.Revive:
                    str += string.Format(LanguageManager.instance.GetString("复活次数不超过{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
                    break;
                case ChapterGoalType.HpHave:
                    str += string.Format(LanguageManager.instance.GetString("通关血量不低于{0}%"), (int)(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100));
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    str += string.Format(LanguageManager.instance.GetString("击杀{0}波怪物"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple);
                    break;
                case ChapterGoalType.BossMutiple:
                    str += LanguageManager.instance.GetString("击败");
                    for (int j = 0; j < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; j++)
                    {
                        str += LevelManger.Instance.EnemyName(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enmeyType);
                    }
                    break;
                case ChapterGoalType.Combo:
                    str += string.Format(LanguageManager.instance.GetString("连击数达到{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
                    break;
                case ChapterGoalType.NoDead:
                    str += LanguageManager.instance.GetString("不复活情况下通关");
                    break;
                case ChapterGoalType.Rechive:
                    str += LanguageManager.instance.GetString("抵达终点");
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    str += string.Format(LanguageManager.instance.GetString("消灭{0}只怪物"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt);
                    break;
                case ChapterGoalType.Guard:
                    str += LanguageManager.instance.GetString("守卫飞船");
                    break;
                default:
                    break;
            }
        }
        return str;
    }

    public void SetShowWinEffect(bool isHideAll)
    {
        HideAllUI(isHideAll);
        winEffectRect.gameObject.SetActive(isHideAll);
    }

    public void SetOrganActive(Action a)
    {
        activeOrgan = a;
        OrganRect.gameObject.SetActive(true);
        TimeScale.SetPause(true);
    }

    public void OrganButtonClick()
    {
        activeOrgan();
        OrganRect.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        AllPressUp();
    }

    void UpdateTutorial()
    {
        if (LevelManger.Instance.LevelEnemys.Count > 0 && !isInAttack && !DataManager.Instance.isPassStartCG)
        {
            if (Player.Instance.isCanBeInterrupt())
            {
                DataManager.Instance.SetStartTeach(tutorialAttack);
            }
            else
            {
                isCheckAttack = true;
            }
            isInAttack = true;
        }
    }

    void CheckEndCG()
    {
        if (isInAttack && LevelManger.Instance.curLevelEnemyKillCnt >= 5 && !DataManager.Instance.isPassStartCG && !isClickExit)
        {
            UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
            LevelManger.Instance.isGameOver = true;
        }
    }

    public void SetSkill0Teach()
    {
        if (Player.Instance.isCanBeInterrupt())
        {
            GetComponent<BtnControlGame>().btnSkill[0].gameObject.SetActive(true);
            DataManager.Instance.SetStartTeach(tutorialSkill0);
        }
        else
        {
            isCheckSkill0 = true;
        }
    }

    public void SetChangePetTeach()
    {
        if (!DataManager.Instance.isHavePet())
        {
            isCheckChangePet = false;
            isNoConsumeSwitchTime = true;
            isTeachChangePet = false;
            DataManager.Instance.isFirstChangePet = true;
            DataManager.Instance.SetStartTeach(tutorialChangePet);
        }
    }

    public void SetFreeRevive()
    {
        DataManager.Instance.SetStartTeach(tutorialFreeRevive);
    }

    public void SetQteBtn1()
    {
        DataManager.Instance.SetStartTeach(tutorialQteBtn1);
    }

    public void SetDogBite()
    {
    }

    public void SetGijielaSwallow()
    {
    }

    public void SetPetTime()
    {
        if (LevelManger.Instance.CurIsUsePet)
        {
            UIManager.mInstance.OpenUI(EnumUIType.PanelTutorial);
            UIManager.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().ShowTip(tutorialPetTime);
        }
    }

    public void SetTeach(TriggerTeachEnum teachEnum)
    {
        switch (teachEnum)
        {
            case TriggerTeachEnum.PetSkill:
                if (DataManager.Instance.savePassChapterI != 0)
                {
                    return;
                }
                if (Player.Instance.isCanBeInterrupt())
                {
                    SetPetSkillTeach();
                }
                else
                {
                    isCheckPetSkill = true;
                }
                break;
            case TriggerTeachEnum.Climb:
                if (DataManager.Instance.savePassChapterI != 0)
                {
                    return;
                }
                if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1)
                {
                    DataManager.Instance.SetStartTeach(tutorialClimbForward);

                }
                else if (DataManager.Instance.controlKind == 2)
                {
                    DataManager.Instance.SetStartTeach(tutorialClimbCorss);


                }
                break;
            case TriggerTeachEnum.ChangePet:
                if (DataManager.Instance.savePassChapterI != 0)
                {
                    return;
                }
                if (Player.Instance.isCanBeInterrupt())
                {
                    SetChangePetTeach();
                }
                else
                {
                    isCheckChangePet = true;
                }
                break;
            default:
                break;
        }

    }

    void SetPetSkillTeach()
    {
        if (!DataManager.Instance.isHavePet())
        {
            isCheckPetSkill = false;
            GetComponent<BtnControlGame>().btnSkill[2].gameObject.SetActive(true);
            if (DataManager.Instance.curPetI < 0)
            {
                DataManager.Instance.curPetI = 0;
            }
            isHasPet = true;
            UpdateDisplay();
            SetPetHead();
            InitChangePet();
            DataManager.Instance.SetStartTeach(tutorialPetSkill);
        }
    }

    /// <summary>
    /// 出现器官提示
    /// </summary>
    public void SetOrganTip()
    {
        DataManager.Instance.ShowFinger(tipInfoOrgan);
    }

    public void ChangePlayer(int i)
    {
    }

    public void Change2Pet(int petI)
    {
    }

    void UpdateDisplay2(int index, int level)
    {
        textHeroName.text = string.Format("{0}  " + LanguageManager.instance.GetString("等级") + ":{1}", ConfigData.Instance().roleConfigData[index][DataManager.Instance._savePlayers[index].level].name.Replace("奥特曼", string.Empty), level);
        imgHeadAtm[0].sprite = spAoteman[index];
        imgHeadAtm[1].sprite = spAoteman[index];

        SetPetHead();
        if (!LevelManger.Instance.CurIsUsePet)//此时主角肯定是奥特曼
        {
            for (int i = 0; i < 2; i++)
            {
                imgSkill[i].sprite = DataManager.Instance.playerSkillSprite[DataManager.Instance.curPlayerI].normalSkillSprites[i];
            }
            if (level < 3)
            {
                objSkill[1].SetActive(false);
            }
            else
            {
                objSkill[1].SetActive(true);
            }
            if (isHasPet)
            {
                btnSkill3.gameObject.SetActive(true);
                imgSkill[2].sprite = DataManager.Instance.playerSkillSprite[DataManager.Instance.curPlayerI].petWithSkillSprite[DataManager.Instance.curPetI];
            }
            else
            {
                btnSkill3.gameObject.SetActive(false);
            }
        }
        else//此时主角肯定是小怪兽
        {
            for (int i = 0; i < 2; i++)
            {
                imgSkill[i].sprite = DataManager.Instance.petSkillSprite[DataManager.Instance.curPetI].normalSkillSprites[i];
            }
            objSkill[1].SetActive(true);
            btnSkill3.gameObject.SetActive(false);
        }
    }

    void RefreshSkillCd()
    {
        for (int i = 0; i < skillCD.Length; i++)
        {
            skillCD[i] = 0;
        }
    }

    void SpecialDo()
    {
        if (DataManager.Instance.savePassChapterI <= 0)
        {
            if (DataManager.Instance._savePets[0].isHave)
            {
                DataManager.Instance._savePets[0].petLevel = 1;
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (!TimeScale.GetCurIsPause())
        {
            if (pause)
            {
                if (btnPause.activeInHierarchy)
                {
                    PauseGame();
                }
            }
        }
    }

    public void ReviveVideo()
    {
        Debug.Log("====>GamePanel.ReviveVideo1111====");
        if (DataManager.Instance.curReviveVideoCnt < DataManager.Instance.ReviveVideoShowCntConfig && DataManager.Instance.chapterReviveVideoCnt[DataManager.Instance.selectChapterI] != 0)
        {
            Debug.Log("====>GamePanel.ReviveVideo====");
#if !UNITY_EDITOR
            try
            {
                if (Convert.ToInt32(new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack")) == 0)
                {
                    new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "暂无广告");
                    return;
                }
            }
            catch
            {
            }
            
#endif
            HideAllUI(false);
            tfRevive.gameObject.SetActive(false);
            isRevive = true;
            Player.Instance.SetRelive();
            RefreshSkillCd();
            if (reviveTime < 3)
            {
                reviveTime++;
            }
            DataManager.Instance.curReviveVideoCnt += 1;
            DataManager.Instance.chapterReviveVideoCnt[DataManager.Instance.selectChapterI] = 0;
            PlayerPrefs.SetInt("curReviveVideoCnt", DataManager.Instance.curReviveVideoCnt);
            PlayerPrefs.SetInt("chapter" + DataManager.Instance.selectChapterI.ToString() + "ReviveVideo", 0);
        }
        else
        {
            if (DataManager.Instance.curReviveVideoCnt >= DataManager.Instance.ReviveVideoShowCntConfig)
            {
                DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString ("DayCntNotEnough"));
            }
            else
            {
                DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString ("ChapterCntNotEnough"));
            }
        }
    }
}
