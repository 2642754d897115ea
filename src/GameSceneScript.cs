/*
 * Runs the main tapping scene: each press on TouchBtn takes TouchCount, sometimes doubled by a
 * critical roll, off the remaining count of the equipped box. When that count reaches zero, a
 * reward is rolled and shown, then ClearResult pays it out and ReSet and Setting load the next
 * box. The equipped hand (implement) sets TouchCount and the critical chance. A buff coroutine
 * multiplies TouchCount, an auto coroutine simulates presses, and fever mode sends presses into a
 * coin counter until its timer ends. Shared state lives mostly in static UserData and in fields
 * such as Count, isClear, isStop and isFever, which coroutines and click handlers read and write
 * in turn. In the Promote scene the same presses add experience to the selected box level instead.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameSceneScript : MonoBehaviour
{
    /// <summary>
    /// GameState starts at None, Start sets it to Normal, AutoStart sets Auto, and AutoPlay puts it
    /// back to Normal when its time runs out.
    /// </summary>
    public enum AutoState { Normal, Auto, None }

    public AutoState GameState = AutoState.None;

    private static GameSceneScript _Instance;
    /// <summary>
    /// Lazily finds the scene's GameSceneScript and caches it. Because a destroyed Unity object
    /// compares equal to null, a stale cache triggers a new search; with no such object in the
    /// scene the result is null.
    /// </summary>
    public static GameSceneScript Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(GameSceneScript)) as GameSceneScript;
            }

            return _Instance;
        }
    }

    public enum CoinTapName { BOX, A_Heart, NONE }
    /// <summary>
    /// Within this class it is only set, to BOX, just before PromoteLavelBtnClick opens the
    /// exception popup for lack of coins.
    /// </summary>
    public CoinTapName CoinTapState = CoinTapName.NONE;

    /// <summary>
    /// Order matches the AutoEtcItem slots and the item IDs checked in AtuEtcItemUseCheck: BOX is
    /// slot 0 and item 130000, IMPLEMENT is slot 1 and 130001, COLLECTION is slot 2 and 130002.
    /// </summary>
    public enum AUTO_ETC_ITEM { BOX, IMPLEMENT, COLLECTION }

    public GameObject ImageGroup;
    public GameObject TouchBtn;

    public UISprite BoxImage;
    public UISprite HandImage;

    /// <summary>
    /// Starting count for the current box: either the saved remaining count or a freshly reduced
    /// table count (see Setting).
    /// </summary>
    [HideInInspector]
    public int MaxCount;
    /// <summary>
    /// Table TouchCount minus the box-count stat percentage. Unlike MaxCount it ignores saved
    /// progress, so the Step thresholds always come from the full reduced size.
    /// </summary>
    [HideInInspector]
    public int DataMaxCount;
    /// <summary>
    /// Setting always sets this to 3; it is only used as the divisor for the Step thresholds.
    /// </summary>
    [HideInInspector]
    public int MaxStep;

    /// <summary>
    /// Remaining damage needed to clear the current box; TouchCheck clamps it at 0.
    /// </summary>
    public int Count;

    public int NowStep;
    [HideInInspector]
    public int NowBox;

    /// <summary>
    /// Damage dealt per press. SetHand, DefaultHand, EquipHand and CfTouchCount all overwrite it,
    /// so it is never a stored setting.
    /// </summary>
    public int TouchCount = 1;

    /// <summary>
    /// Mirror of UserData.Coin, refreshed by hand before every SideBarSc.SetTextUI call.
    /// </summary>
    [HideInInspector]
    public int ClearCount;
    [HideInInspector]
    public int CumulativeBox;

    /// <summary>
    /// True while a non-default implement is equipped; KitCount is its remaining uses, decreased
    /// once per press.
    /// </summary>
    [HideInInspector]
    public bool UseKit;
    [HideInInspector]
    public int KitCount;
    [HideInInspector]
    public int KitCritical;

    [HideInInspector]
    public int RewardID;

    public bool isSaveCount;

    public GameObject CFBtn;
    public GameObject Buff;

    /// <summary>
    /// Fraction of the coin buff bar still left, from 0 to 1. 1 means a fresh bar, and only a fresh
    /// bar starts the buff coroutine in TimeEffect.
    /// </summary>
    private float FillValue = 1;

    public UISprite EquipHandImg;
    public UILabel EquipHandCount;
    public UILabel EquipHandBuyCount;
    public GameObject EquipBtn;

    public GameObject EquipBoxObj;
    public UISprite EquipBoxImg;
    public UILabel EquipBoxBuyCount;
    public GameObject EquipBoxBtn;

    public GameObject EquipNextBackBtn;

    public GameObject HandUpgradeBtn;
    public UILabel HandUpgradeLv;

    public GameObject TopInfoBtn;
    public GameObject Top_CountUI;
    public GameObject PromoteExp;
    public GameObject PromoteEquipSlot;
    public GameObject PromoteTitle;

    /// <summary>
    /// Four fixed slots; PromoteBoxItemSetting indexes these and BoxPromoteImage by piSlot
    /// position, and its reset loop assumes exactly 4.
    /// </summary>
    public GameObject[] PromoteEquipSlotList = new GameObject[4];

    public UISprite[] BoxPromoteImage = new UISprite[4];
    public GameObject PromoteLavelBtn;

    public UISprite NextBack;

    public UILabel BoxCount;

    public GameObject DamageFont;
    public GameObject CriticalFont;
    public GameObject BonusFont;
    public GameObject FontPos;

    public GameObject AutoBtn;

    public UISprite CfTime;

    public GameObject ResultItem;

    /// <summary>
    /// Stage thresholds from Setting. With DataMaxCount 90, Step2 is 30 and Step1 is 60, so Count
    /// above 60 is stage 1, 31 to 60 is stage 2, and 30 or less is stage 3.
    /// </summary>
    private int Step1;
    private int Step2;

    public GameObject FeverObj;

    /// <summary>
    /// Fever_Count counts normal presses toward the fever gauge. IsFever_Count sums damage dealt
    /// during fever. IsFerver_Bonus_Box holds the bonus coins earned at each 50-point mark.
    /// FeverEnd resets all three.
    /// </summary>
    public int Fever_Count;
    public int IsFever_Count;
    public int IsFerver_Bonus_Box;

    public UISprite FeverBar;
    public UISprite FeverBox;
    public GameObject FeverEffectBox;
    public UILabel FeverLevel;
    public GameObject FeverPos;
    public GameObject TouchPos;
    public GameObject FeverTouchIcon;
    public GameObject FeverStar1;
    public GameObject FeverStar2;
    public GameObject FeverStar3;
    public GameObject FeverStar4;
    public GameObject FeverTouch;

    public GameObject FeverTimeImage;

    public GameObject FeverBtn;
    public GameObject FeverLabel;

    public int IsPromote_Count;
    public UILabel Promote_Level;

    [HideInInspector]
    public List<GameObject> DamageFontList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> CriFontList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> StarList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> FeverBonus = new List<GameObject>();

    /// <summary>
    /// Routes presses in TouchCheck: while true, damage goes to the fever counter instead of the
    /// box.
    /// </summary>
    public bool isFever;

    [HideInInspector]
    public int FontIndex = 0;
    [HideInInspector]
    public int CriIndex = 0;
    [HideInInspector]
    public int StarIndex = 0;
    [HideInInspector]
    public int FeverBonusIndex = 0;

    /// <summary>
    /// True only during CfTouchCount's wait; SetHand multiplies TouchCount again only while this is
    /// set and the buff bar is visible.
    /// </summary>
    private bool isBuff = false;

    /// <summary>
    /// Atlases chosen by box ID minus 1000, so box IDs 1000 to 1009 map to atlases 0 to 9.
    /// </summary>
    public UIAtlas BoxAtlas_0;
    public UIAtlas BoxAtlas_1;
    public UIAtlas BoxAtlas_2;
    public UIAtlas BoxAtlas_3;
    public UIAtlas BoxAtlas_4;
    public UIAtlas BoxAtlas_5;
    public UIAtlas BoxAtlas_6;
    public UIAtlas BoxAtlas_7;
    public UIAtlas BoxAtlas_8;
    public UIAtlas BoxAtlas_9;

    [HideInInspector]
    public bool isClear = false;
    private bool isCri = false;
    /// <summary>
    /// Result of UserData.SaveItemList for the last reward; CompleteEffect uses it to choose
    /// between the select popup and the plain get-item popup.
    /// </summary>
    private bool isBeing = false;
    /// <summary>
    /// Seconds of auto play used so far. AutoPlay loops while it is below AutoInfo(1), so setting
    /// it to that limit ends auto mode after the step in progress.
    /// </summary>
    public float TouchTime = 0;
    /// <summary>
    /// Pauses the auto loop without ending it. While true, AutoPlay yields frames without tapping
    /// or advancing TouchTime, and AutoBarUI stops draining.
    /// </summary>
    public bool isStop;

    // 상시 실행 아이템 아이콘
    public GameObject[] AutoIcon = new GameObject[3];
    /// <summary>
    /// Parallel three-element arrays indexed like AUTO_ETC_ITEM: the icons, their "in use" markers
    /// and their count labels.
    /// </summary>
    public GameObject[] AutoItemUse = new GameObject[3];
    public UILabel[] AutoCountLabel = new UILabel[3];

    [HideInInspector]
    public bool[] AutoEtcItem = new bool[3];

    private int AutoCount = 0;

    /// <summary>
    /// Buff multiplier reapplied when TouchCount is rebuilt: 1 normally, GameManager.MultipleValue
    /// while CfTouchCount runs.
    /// </summary>
    private int AutoMultiple = 1;

    // 등급 확률에 대한 정보 셋팅
    private List<int> GradeList = new List<int>();
    /// <summary>
    /// Scratch lists that RewardItem refills on every call: grade IDs in one, their percent weights
    /// in the other, index-aligned.
    /// </summary>
    private List<int> PerList = new List<int>();

    // 현재 보상이 새로운 보상인지 체크
    private string SaveCountLabel = string.Empty;
    /// <summary>
    /// Box count text and hand sprite name saved by FeverClick and restored by FeverEnd.
    /// </summary>
    private string SaveHandLabel = string.Empty;

    // 피버모드 관련 변수
    private float FeverTime = 0;
    /// <summary>
    /// Seconds elapsed in the current fever, advanced by FeverTimeStart and reset only by FeverEnd.
    /// </summary>
    private int RandEffect = 0;

    // 팝업에서 UI 활성화 여부 체크
    private bool NextBackListOption = false;
    /// <summary>
    /// Open or closed state of two toggle panels. The top info panel starts open, so its first
    /// click plays its tween forward.
    /// </summary>
    private bool TopInfoOption = true;

    /// <summary>
    /// Setting must run first: it fills ClearCount and Count, which the side bar call reads, and it
    /// registers the press handler.
    /// </summary>
    void Start()
    {
        GameState = AutoState.Normal;

        Setting();

        FeverLevel.text = "0";

        // 사이드바 코인 정보 셋팅
        SideBarSc.Instance.SetTextUI(ClearCount, Count);

        #region 코인리 버프타임 체크
        // A saved buff entry means a buff may still be cooling down. With a nonzero cooldown the
        // bar resumes partway; FillValue is then below 1, so TimeEffect continues the drain
        // without restarting the buff coroutine.
        UserData.SaveTime time = UserData.CFBuffIndex();
        if (time != null)
        {
            if (UserData.GCool.GBuffCool != 0)
            {
                // FillValue is the complement of the cooldown's share of GameManager.CfTime, so
                // the tween in TimeEffect runs only for the remaining part of the full time.
                FillValue = 1 - (UserData.GCool.GBuffCool / GameManager.CfTime);
                CfTime.gameObject.SetActive(true);
                TimeEffect();
            }
            else
            {
                CfTime.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no saved entry the bar is shown full but no tween starts. Because CFClick acts
            // only while CfTime is hidden, the button does nothing until something hides the bar.
            CfTime.fillAmount = FillValue;
            CfTime.gameObject.SetActive(true);
        }
        #endregion

        #region 추가장착 버튼 활성화/비활성화
        // The extra-box button only shows for a box other than 1000, the box ReSet falls back to.
        if (UserData.Box.ID != 1000)
            EquipBoxBtn.SetActive(true);
        else
            EquipBoxBtn.SetActive(false);
        #endregion

        #region 피버 효과 정보 추가
        // Creates the 16 pooled fever stars before any fever can start.
        InitObject();
        #endregion

        #region 유저 정보를 통한 출석체크 팝업 / 스토리 팝업
        // 모든 직원에게 보상을 받지 못했다면 보상 정보 셋팅
        if (!UserJoinJobGetBox())
        {
            // 유저 정보에서 스토리가 비어있다면 스토리 팝업 활성화
            if (UserData.Story == "0")
            {
                // Reached only when UserJoinJobGetBox paid nothing, so on a start with a job
                // payout the story, attendance and notice popups are all skipped.
                PopupControl.Instance.StroyPopup();
            }
            else
            {
                #region 유저 정보에서 마지막 출석 정보 체크 및 갱신
                // A true result opens the attendance popup instead of the notice; the two are
                // never shown on the same start.
                if (DataManager.AttendanceCheckSave())
                {
                    PopupControl.Instance.AttendancePopup();
                    AttendancePopup.Instance.SetInfo(1);
                }
                #endregion

                #region 게임 공지사항 팝업
                else // 출석체크되지 않았다면 게임 공지사항 팝업
                {
                    // Today's date as yyyyMMdd, zero-padded, for example year, 03, 07, so it
                    // parses with the same pattern as the stored value.
                    string strDate = DateTime.Now.Year + string.Empty + string.Format("{0:00}", DateTime.Now.Month) + string.Empty + string.Format("{0:00}", DateTime.Now.Day);

                    // No stored notice date yet means the notice has never been dismissed, so it
                    // is shown.
                    if (string.IsNullOrEmpty(UserData.Advertising))
                    {
                        // 공지사항 팝업 활성화
                        PopupControl.Instance.AdvertisingPopup();
                    }
                    else
                    {
                        // ParseExact throws a FormatException if the stored value is not exactly
                        // eight yyyyMMdd digits.
                        DateTime Data0 = DateTime.ParseExact(UserData.Advertising, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime Data1 = DateTime.ParseExact(strDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);

                        // 팝업 체크 및 활성화
                        if (Data0.AddDays(7) < Data1)
                        {
                            // Shown only when the stored date plus seven days is strictly before
                            // today: stored on the 1st, the notice returns on the 9th, not the
                            // 8th.
                            PopupControl.Instance.AdvertisingPopup();
                        }
                    }
                }
                #endregion
            }
        }
        #endregion

        #region 도감 아이템이 모두 모였는지 체크 후 아이콘 활성화및 비활성화
        // Sets the collection button's new-icon from current item counts.
        CollectionComplete();
        #endregion

        // Clears all three auto item toggles on every scene start, so they must be switched on
        // again each time.
        SetAutoEtcItemBtn();

        // Fills the count labels; the button listeners below must be registered after the objects
        // they reference are set up.
        AutoItemSetInfo();

        #region 버튼 이벤트 활성화
        // 코인리
        UIEventListener.Get(CFBtn).onClick = CFClick;
        // 오토 터치 자동화
        UIEventListener.Get(AutoBtn).onClick = AutoClick;
        // 장착하기
        UIEventListener.Get(EquipBtn).onClick = EquipBtnClick;
        // 상자 추가 장착
        UIEventListener.Get(EquipBoxBtn).onClick = EquipBoxBtnClick;
        // 다음 상자 확인 i 버튼
        UIEventListener.Get(EquipNextBackBtn).onClick = NextBackClick;
        // 상자별 스탯 확인 i 버튼
        UIEventListener.Get(TopInfoBtn).onClick = TopInfoBtnClick;
        // 강화 버튼 이벤트
        UIEventListener.Get(PromoteLavelBtn).onClick = PromoteLavelBtnClick;
        // 오토터치 강화 버튼 이벤트
        UIEventListener.Get(HandUpgradeBtn).onClick = HandUpgradeBtnClick;
        #endregion
    }

    void Update()
    {
        JobComplete();
    }

    /// <summary>
    /// Builds 16 inactive star objects: indices 0 to 2 and 12 copy FeverStar1, 3 to 5 and 13 copy
    /// FeverStar2, 6 to 8 and 14 copy FeverStar3, 9 to 11 and 15 copy FeverStar4, four of each.
    /// FeverTimeStart picks among them at random.
    /// </summary>
    void InitObject()
    {
        for (int i = 0; i < 16; i++)
        {
            GameObject temp = null;
            if (i == 0 || i == 1 || i == 2 || i == 12)
                temp = NGUITools.AddChild(FeverPos, FeverStar1);
            else if (i == 3 || i == 4 || i == 5 || i == 13)
                temp = NGUITools.AddChild(FeverPos, FeverStar2);
            else if (i == 6 || i == 7 || i == 8 || i == 14)
                temp = NGUITools.AddChild(FeverPos, FeverStar3);
            else if (i == 9 || i == 10 || i == 11 || i == 15)
                temp = NGUITools.AddChild(FeverPos, FeverStar4);

            // Every index from 0 to 15 matches one branch, so temp is always set here.
            temp.SetActive(false);
            StarList.Add(temp);
        }
    }

    /// <summary>
    /// Ignored while the buff cooldown is running or while the bar is visible. Otherwise it stamps
    /// the click time, pauses auto mode so no taps land during the ad, opens the ad and shows the
    /// bar.
    /// </summary>
    void CFClick(GameObject obj)
    {
        SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

        if (UserData.GCool.GBuffCool > 0)
            return;

        if (CfTime.gameObject.activeSelf == false)
        {
            // Clears the gold field on UIManager before the ad starts.
            UIManager.Instance._Gold = 0;

            UserData.SaveTime time = UserData.CFBuffIndex();
            if (time != null)
            {
                time.ClickTime = DateTime.Now;
            }

            #region 자동모드에서 보상에 대한 세팅
            // Only pauses; auto play resumes when isStop is cleared elsewhere.
            if (GameState == AutoState.Auto)
            {
                isStop = true;
            }

            UIManager.Instance.OnBtnUnityAds2();
            #endregion

            CfTime.gameObject.SetActive(true);
        }
    }

    #region 코인리 버프 활성화
    /// <summary>
    /// Sets the bar, starts the buff only from a full bar, then tweens from FillValue to 0 over
    /// CfTime times FillValue seconds. A resumed bar at 0.8 therefore drains in 80% of the full
    /// time. iTween calls TimeImageAni and TimeEffectEnd by name, so renaming those methods
    /// silently breaks the bar.
    /// </summary>
    public void TimeEffect()
    {
        CfTime.fillAmount = FillValue;

        if (FillValue == 1)
            StartCoroutine("CfTouchCount");

        Hashtable timeImg = new Hashtable();
        timeImg.Add("from", FillValue);
        timeImg.Add("to", 0f);
        timeImg.Add("onupdateTarget", this.transform.gameObject);
        timeImg.Add("onupdate", "TimeImageAni");
        timeImg.Add("onCompleteTarget", this.transform.gameObject);
        timeImg.Add("onComplete", "TimeEffectEnd");
        timeImg.Add("time", GameManager.CfTime * FillValue);
        iTween.ValueTo(this.gameObject, timeImg);
    }

    /// <summary>
    /// Multiplies TouchCount directly for BuffTime seconds. For example, with MultipleValue 2 a
    /// TouchCount of 5 becomes 10. AutoMultiple is set too, so any hand change during the buff
    /// keeps the bonus.
    /// </summary>
    IEnumerator CfTouchCount()
    {
        Buff.SetActive(true);

        isBuff = true;
        TouchCount *= GameManager.MultipleValue;

        AutoMultiple = GameManager.MultipleValue;

        yield return new WaitForSeconds(GameManager.BuffTime);

        // isBuff is cleared before SetHand, so SetHand rebuilds TouchCount without the multiplier;
        // AutoMultiple is reset after it.
        isBuff = false;

        SetHand();

        AutoMultiple = 1;

        Buff.SetActive(false);

        yield return null;
    }

    void TimeImageAni(float value)
    {
        CfTime.fillAmount = value;
    }

    /// <summary>
    /// Hiding the bar and refilling it to 1 lets the next CFClick pass its checks and start a fresh
    /// buff.
    /// </summary>
    void TimeEffectEnd()
    {
        CfTime.gameObject.SetActive(false);
        FillValue = 1;
        CfTime.fillAmount = 1;
    }
    #endregion

    #region 장착된 아이템 정보 세팅
    /// <summary>
    /// Loads the equipped box's state. A saved count of 0 or less means a new box, so the table
    /// count is reduced by StatInfo_Value(0) percent and saved. With table 200 and stat 15 that is
    /// 200 minus (int)30, which gives 170. Otherwise the saved remaining count is resumed.
    /// </summary>
    void Setting()
    {
        ClearCount = UserData.Coin;
        CumulativeBox = UserData.CumulativeCoin;

        HandUpgradeLv.text = "Lv." + UserData.AutoLevel;

        #region 저장된 TouchCount가 있는지 체크
        if (UserData.Box.TouchCount <= 0)
        {
            isSaveCount = true;

            MaxCount = DataReader.Instance.GetBoxData(UserData.Box.ID).TouchCount - (int)(DataReader.Instance.GetBoxData(UserData.Box.ID).TouchCount * (StatInfo_Value(0) / 100f));

            UserData.Box.TouchCount = MaxCount;
        }
        else
        {
            isSaveCount = false;

            MaxCount = UserData.Box.TouchCount;
        }
        #endregion

        // NowStep resets to 1 even when resuming; the correct stage image for a resumed box comes
        // from SetImage instead.
        MaxStep = 3;
        NowStep = 1;
        Count = MaxCount;
        NowBox = UserData.Box.ID;

        DataMaxCount = DataReader.Instance.GetBoxData(UserData.Box.ID).TouchCount - (int)(DataReader.Instance.GetBoxData(UserData.Box.ID).TouchCount * (StatInfo_Value(0) / 100f));

        #region 저장된 상자정보를 통한 정보 셋팅(Image) 및 추가장착 상자 정보 셋팅
        // Picks the atlas and stage sprite from the saved remaining count.
        SetImage(NowBox); // 찾은 박스ID 대입

        // Fills the preview used to buy the same box again when it runs out.
        if (NowBox != 1000)
            EquipBoxSet();
        #endregion

        // Integer division, so any remainder goes to stage 1. DataMaxCount 100 gives Step2 33 and
        // Step1 66.
        Step2 = DataMaxCount / MaxStep;
        Step1 = Step2 * 2;

        // 레벨 순으로 된 배경에 대한 정보 셋팅
        BackgroundSc.Instance.SetBackGround();

        #region 저장된 핸드 정보를 통한 정보 셋팅
        SetHand();

        // Hides the equip toggle when the default hand is on and no other hand is stored to switch
        // back to.
        if (UserData.Implement.ID == 2000 && UserData.EquipImplement.ID == 0)
            EquipBtn.SetActive(false);
        #endregion

        // The press handler is registered here; ClearBox removes it, and ReSet calling Setting is
        // what brings it back.
        UIEventListener.Get(TouchBtn).onPress = SetCount;
    }
    #endregion

    #region 확률적으로 꽝이 나오는 발생하는지 체크
    /// <summary>
    /// Rolls 0 to 10000 inclusive, because the integer Random.Range excludes its max, and fails
    /// when the roll is under the box's PerFail. PerFail 250 fails on 250 of 10001 outcomes, about
    /// 2.5%. PerFail 0 never fails.
    /// </summary>
    bool FailFunction()
    {
        int val = UnityEngine.Random.Range(0, 10001);

        if (DataReader.Instance.GetBoxData(UserData.Box.ID).PerFail > 0)
        {
            if (val < DataReader.Instance.GetBoxData(UserData.Box.ID).PerFail)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region 랜덤 함수
    void RandFunction()
    {
        RewardID = RewardItem(NowBox);
    }
    #endregion

    #region 상자 이미지 셋팅
    /// <summary>
    /// The atlas follows ID minus 1000; IDs outside 1000 to 1009 leave the previous atlas. The
    /// sprite stage comes from how much of the unreduced table count is used. With table 90 and 50
    /// left, used is 40 and Offset is 30, so the sprite is Image plus (40 / 30 + 1), which is "2".
    /// Under 30 used, the plain Image name is used.
    /// </summary>
    public void SetImage(int ID)
    {
        #region 박스 루틴 선택
        if (ID - 1000 == 0)
            BoxImage.atlas = BoxAtlas_0;
        else if (ID - 1000 == 1)
            BoxImage.atlas = BoxAtlas_1;
        else if (ID - 1000 == 2)
            BoxImage.atlas = BoxAtlas_2;
        else if (ID - 1000 == 3)
            BoxImage.atlas = BoxAtlas_3;
        else if (ID - 1000 == 4)
            BoxImage.atlas = BoxAtlas_4;
        else if (ID - 1000 == 5)
            BoxImage.atlas = BoxAtlas_5;
        else if (ID - 1000 == 6)
            BoxImage.atlas = BoxAtlas_6;
        else if (ID - 1000 == 7)
            BoxImage.atlas = BoxAtlas_7;
        else if (ID - 1000 == 8)
            BoxImage.atlas = BoxAtlas_8;
        else if (ID - 1000 == 9)
            BoxImage.atlas = BoxAtlas_9;
        #endregion

        int fullCount = DataReader.Instance.GetBoxData(ID).TouchCount;
        int usedCount = fullCount - UserData.Box.TouchCount;

        int Offset = fullCount / 3;

        if (usedCount < Offset)
            BoxImage.spriteName = DataReader.Instance.GetBoxData(ID).Image;
        else
            BoxImage.spriteName = DataReader.Instance.GetBoxData(ID).Image + ((usedCount / Offset) + 1).ToString();
    }
    #endregion

    #region 추가장착 상자 정보 셋팅(Image)
    /// <summary>
    /// Sets the preview of the equipped box. Its object name stores the box ID, which
    /// ActiveEuquipBox, BtnBuyBox and AtuEtcItemUseCheck later read back with int.Parse. The buy
    /// widgets stay hidden until the box is used up.
    /// </summary>
    void EquipBoxSet()
    {
        BoxData data = DataReader.Instance.GetBoxData(UserData.Box.ID);

        #region 박스 루틴 선택
        if (data.ID - 1000 == 0)
            EquipBoxImg.atlas = BoxAtlas_0;
        else if (data.ID - 1000 == 1)
            EquipBoxImg.atlas = BoxAtlas_1;
        else if (data.ID - 1000 == 2)
            EquipBoxImg.atlas = BoxAtlas_2;
        else if (data.ID - 1000 == 3)
            EquipBoxImg.atlas = BoxAtlas_3;
        else if (data.ID - 1000 == 4)
            EquipBoxImg.atlas = BoxAtlas_4;
        else if (data.ID - 1000 == 5)
            EquipBoxImg.atlas = BoxAtlas_5;
        else if (data.ID - 1000 == 6)
            EquipBoxImg.atlas = BoxAtlas_6;
        else if (data.ID - 1000 == 7)
            EquipBoxImg.atlas = BoxAtlas_7;
        else if (data.ID - 1000 == 8)
            EquipBoxImg.atlas = BoxAtlas_8;
        else if (data.ID - 1000 == 9)
            EquipBoxImg.atlas = BoxAtlas_9;
        #endregion

        EquipBoxImg.spriteName = data.Image;
        EquipBoxObj.name = data.ID.ToString();

        EquipBoxObj.transform.FindChild("BoxLabel").gameObject.SetActive(false);
        EquipBoxObj.transform.FindChild("BuyBack").gameObject.SetActive(false);
        EquipBoxObj.transform.FindChild("BoxIcon").gameObject.SetActive(false);
        EquipBoxObj.transform.FindChild("BoxCount").gameObject.SetActive(false);
    }

    /// <summary>
    /// True shows the buy widgets with the box cost and hooks BtnBuyBox; false hides them. The
    /// preview's name must already hold a numeric ID.
    /// </summary>
    void ActiveEuquipBox(bool isCheck)
    {
        if (isCheck)
        {
            int ID = int.Parse(EquipBoxObj.name);
            EquipBoxObj.transform.FindChild("BoxLabel").gameObject.SetActive(true);
            EquipBoxObj.transform.FindChild("BuyBack").gameObject.SetActive(true);
            EquipBoxObj.transform.FindChild("BoxIcon").gameObject.SetActive(true);
            EquipBoxObj.transform.FindChild("BoxCount").gameObject.SetActive(true);

            EquipBoxObj.transform.FindChild("BoxCount").GetComponent<UILabel>().text = "x" + DataReader.Instance.GetBoxData(ID).Cost;
            UIEventListener.Get(EquipBoxObj.transform.FindChild("BuyBack").gameObject).onClick = BtnBuyBox;
        }
        else
        {
            EquipBoxObj.transform.FindChild("BoxLabel").gameObject.SetActive(false);
            EquipBoxObj.transform.FindChild("BuyBack").gameObject.SetActive(false);
            EquipBoxObj.transform.FindChild("BoxIcon").gameObject.SetActive(false);
            EquipBoxObj.transform.FindChild("BoxCount").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same as ActiveEuquipBox for the hand preview, whose name SetHand or EquipHand set to the
    /// implement ID; the buy widget calls BtnBuyHand.
    /// </summary>
    void ActiveEuquipHand(bool isCheck)
    {
        if (isCheck)
        {
            int ID = int.Parse(EquipHandImg.gameObject.name);
            EquipHandImg.gameObject.transform.FindChild("BoxLabel").gameObject.SetActive(true);
            EquipHandImg.gameObject.transform.FindChild("BuyBack").gameObject.SetActive(true);
            EquipHandImg.gameObject.transform.FindChild("BoxIcon").gameObject.SetActive(true);
            EquipHandImg.gameObject.transform.FindChild("BoxCount").gameObject.SetActive(true);

            EquipHandImg.gameObject.transform.FindChild("BoxCount").GetComponent<UILabel>().text = "x" + DataReader.Instance.GetImplementData(ID).Cost;
            UIEventListener.Get(EquipHandImg.gameObject.transform.FindChild("BuyBack").gameObject).onClick = BtnBuyHand;
        }
        else
        {
            EquipHandImg.gameObject.transform.FindChild("BoxLabel").gameObject.SetActive(false);
            EquipHandImg.gameObject.transform.FindChild("BuyBack").gameObject.SetActive(false);
            EquipHandImg.gameObject.transform.FindChild("BoxIcon").gameObject.SetActive(false);
            EquipHandImg.gameObject.transform.FindChild("BoxCount").gameObject.SetActive(false);
        }
    }
    #endregion

    #region 저장된 핸드 정보를 통한 데이터 셋팅
    /// <summary>
    /// Rebuilds hand state from UserData. A non-default implement gives TouchCount equal to the
    /// auto-level base plus the implement bonus, for example base 3 plus 5 gives 8. It also loads
    /// saved uses and updates the preview. The default 2000 gives only the base and no uses.
    /// </summary>
    void SetHand()
    {
        if (UserData.Implement.ID != 2000)
            UseKit = true;
        else
            UseKit = false;

        if (UseKit)
        {
            KitCount = UserData.Implement.UseCount;

            TouchCount = (int)DataManager.AutoInfo(0, UserData.AutoLevel) + DataReader.Instance.GetImplementData(UserData.Implement.ID).TouchCount;

            EquipHandImg.spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
            EquipHandImg.gameObject.name = UserData.Implement.ID.ToString();
        }
        else
        {
            KitCount = 0;

            TouchCount = (int)DataManager.AutoInfo(0, UserData.AutoLevel);
        }

        // The buff multiplier is reapplied only while the buff bar is visible and CfTouchCount is
        // still waiting.
        if (CfTime.gameObject.activeSelf)
        {
            if (isBuff)
            {
                TouchCount = TouchCount * AutoMultiple;
            }
        }

        // Sprite and critical chance come from the implement table for any ID, including 2000.
        HandImage.spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
        KitCritical = DataReader.Instance.GetImplementData(UserData.Implement.ID).Critical;

        SideBarSc.Instance.SetEquipHand();
    }

    #region 기본 핸드로 변경
    /// <summary>
    /// Switches to implement 2000 but keeps AutoMultiple in TouchCount. If another hand is stored,
    /// the buy widget stays hidden; otherwise the widget offers the spent hand for rebuying and the
    /// equip toggle is hidden. SetHand is not called here.
    /// </summary>
    public void DefaultHand()
    {
        UseKit = false;
        KitCount = 0;
        TouchCount = (int)DataManager.AutoInfo(0, UserData.AutoLevel) * AutoMultiple;

        UserData.Implement.ID = 2000;
        HandImage.spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
        KitCritical = DataReader.Instance.GetImplementData(UserData.Implement.ID).Critical;

        if (UserData.EquipImplement.ID != 0)
            ActiveEuquipHand(false);
        else
        {
            ActiveEuquipHand(true);
            EquipBtn.SetActive(false);
        }
    }
    #endregion
    #endregion

    #region 핸드 점수 정보 세팅
    /// <summary>
    /// Equips a bought hand. Uses get the StatInfo_Value(1) percent bonus: UseCount 100 with stat
    /// 20 gives 100 plus (int)20, which is 120. Any stored hand is discarded and the toggle label
    /// reset; the final SetHand recomputes TouchCount with any active buff.
    /// </summary>
    public void EquipHand(int ID)
    {
        UseKit = true;

        TouchCount = (int)DataManager.AutoInfo(0, UserData.AutoLevel) + DataReader.Instance.GetImplementData(ID).TouchCount;
        KitCount = DataReader.Instance.GetImplementData(ID).UseCount + (int)(DataReader.Instance.GetImplementData(ID).UseCount * (StatInfo_Value(1) / 100f));

        UserData.Implement.ID = ID;
        UserData.Implement.UseCount = KitCount;

        // 저장된 핸드 정보가 있는지 체크
        DataManager.SaveUsingKitData(string.Empty);

        if (UserData.EquipImplement.ID != 0)
        {
            UserData.EquipImplement.ID = 0;
            UserData.EquipImplement.UseCount = 0;
            DataManager.SaveEquipKitData(string.Empty);

            EquipBtn.transform.FindChild("EquipLabel").GetComponent<UILabel>().text = "장착해제";
        }

        ClearCount = UserData.Coin;
        CumulativeBox = UserData.CumulativeCoin;
        SideBarSc.Instance.SetTextUI(ClearCount, Count);

        EquipHandImg.spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
        EquipHandImg.gameObject.name = UserData.Implement.ID.ToString();

        ActiveEuquipHand(false);
        EquipBtn.SetActive(true);

        SetHand();
    }

    /// <summary>
    /// The button label holds the state. With the first label, the current hand and its remaining
    /// uses are stored in EquipImplement and the default hand goes on; nothing happens for the
    /// default hand or zero uses. With the other label, the stored hand returns only if the default
    /// is on.
    /// </summary>
    public void EquipBtnClick(GameObject obj)
    {
        string Text = obj.transform.FindChild("EquipLabel").GetComponent<UILabel>().text;

        if (Text == "장착해제")
        {
            if (UserData.Implement.ID == 2000)
                return;

            if (UserData.Implement.UseCount == 0)
                return;

            UserData.EquipImplement.ID = UserData.Implement.ID;
            UserData.EquipImplement.UseCount = UserData.Implement.UseCount;

            obj.transform.FindChild("EquipLabel").GetComponent<UILabel>().text = "장착하기";

            DefaultHand();
        }
        else
        {
            if (UserData.Implement.ID != 2000) // 기본값이 아니면 바로 return
                return;

            UserData.Implement.ID = UserData.EquipImplement.ID;
            UserData.EquipImplement.ID = 0;

            UserData.Implement.UseCount = UserData.EquipImplement.UseCount;
            UserData.EquipImplement.UseCount = 0;

            obj.transform.FindChild("EquipLabel").GetComponent<UILabel>().text = "장착해제";

            SetHand();
        }
    }

    /// <summary>
    /// Opens the box popup; does nothing while box 1000 is equipped.
    /// </summary>
    void EquipBoxBtnClick(GameObject obj)
    {
        if (UserData.Box.ID == 1000) // 기본 상자일때 return
            return;

        PopupControl.Instance.BoxRemandPopup();
    }
    #endregion

    #region 상자 비용 체크 로직 및 데이터 셋팅
    /// <summary>
    /// Buys again the box named by the preview. It is blocked in the Promote scene and skipped if
    /// coins fall short. A null obj, as from auto paths, skips the sound. An auto box item is used
    /// up only when it is still usable after this payment, since the coin check runs on the reduced
    /// balance.
    /// </summary>
    void BtnBuyBox(GameObject obj)
    {
        if (GameManager.mainScene == MainScene.Promote)
            return;

        if (obj != null)
        {
            SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BUY);
        }

        int ID = int.Parse(EquipBoxObj.name);

        if (UserData.Coin >= DataReader.Instance.GetBoxData(ID).Cost)
        {
            UserData.Coin -= DataReader.Instance.GetBoxData(ID).Cost;
            EquipBox(ID);

            DataManager.BoxInfoCheckSave(ID, 0);

            #region 일일 미션 체크 로직
            MissionManager.OneDayMissionCheck(0, true);
            #endregion

            #region 기타 아이템 사용 여부 체크
            if (AtuEtcItemUseCheck(AUTO_ETC_ITEM.BOX))
            {
                AutoEtcItemUse(AUTO_ETC_ITEM.BOX);
            }
            #endregion
        }
    }

    /// <summary>
    /// Hand counterpart of BtnBuyBox, without a scene check; called with null when uses run out and
    /// the auto hand item is usable.
    /// </summary>
    public void BtnBuyHand(GameObject obj)
    {
        if (obj != null)
        {
            SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BUY);
        }

        int ID = int.Parse(EquipHandImg.gameObject.name);

        if (UserData.Coin >= DataReader.Instance.GetImplementData(ID).Cost)
        {
            UserData.Coin -= DataReader.Instance.GetImplementData(ID).Cost;
            EquipHand(ID);

            DataManager.BoxImplementCheckSave(ID, 0);

            #region 기타 아이템 사용 여부 체크
            if (AtuEtcItemUseCheck(AUTO_ETC_ITEM.IMPLEMENT))
            {
                AutoEtcItemUse(AUTO_ETC_ITEM.IMPLEMENT);
            }
            #endregion
        }
    }

    /// <summary>
    /// Gives the box a fresh stat-reduced count and saves it. The side bar still shows the old
    /// Count here; ReSet then reloads everything through Setting and updates the text again.
    /// </summary>
    public void EquipBox(int ID)
    {
        UserData.Box.ID = ID;
        UserData.Box.TouchCount = DataReader.Instance.GetBoxData(ID).TouchCount - (int)(DataReader.Instance.GetBoxData(ID).TouchCount * (StatInfo_Value(0) / 100f));

        DataManager.SaveUsingBoxData(string.Empty);

        ClearCount = UserData.Coin;
        CumulativeBox = UserData.CumulativeCoin;
        SideBarSc.Instance.SetTextUI(ClearCount, Count);

        ReSet();

        Instance.PromoteBoxItemSetting();
    }
    #endregion
    #region 저장된 코인에 대한 정보를 텍스
    /// <summary>
    /// Refreshes the coin mirrors, side bar and background after a coin change from outside the tap
    /// loop.
    /// </summary>
    public void EquipCoin()
    {
        ClearCount = UserData.Coin;
        CumulativeBox = UserData.CumulativeCoin;
        SideBarSc.Instance.SetTextUI(ClearCount, Count);

        BackgroundSc.Instance.SetBackGround();
    }
    #endregion

    #region 데미지 폰트에 대한 정보를 세팅
    /// <summary>
    /// Shows a damage number with a 10-object pool. During the first 10 calls each new object lands
    /// at index FontIndex, since the list and the index grow together; later calls restart the
    /// tweens on the reused object. Children 0 to 4 are digit sprites, and only the first
    /// digitCount stay visible.
    /// </summary>
    private void CreateEffect(int type, int Damage)
    {
        string strDamage = Damage.ToString();

        int digitCount = strDamage.Length;

        GameObject obj = null;

        if (DamageFontList.Count < 10)
        {
            obj = NGUITools.AddChild(FontPos, DamageFont);
            DamageFontList.Add(obj);
        }
        else
        {
            if (DamageFontList[FontIndex] != null)
            {
                DamageFontList[FontIndex].gameObject.SetActive(true);
                DamageFontList[FontIndex].GetComponent<TweenPosition>().ResetToBeginning();
                DamageFontList[FontIndex].GetComponent<TweenPosition>().Play(true);

                DamageFontList[FontIndex].GetComponent<TweenAlpha>().ResetToBeginning();
                DamageFontList[FontIndex].GetComponent<TweenAlpha>().Play(true);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            DamageFontList[FontIndex].transform.GetChild(i).gameObject.SetActive(true);
        }

        // Hides unused digit slots: a 3-digit value keeps children 0 to 2 and hides 3 and 4.
        for (int i = digitCount; i < 5; i++)
        {
            DamageFontList[FontIndex].transform.GetChild(i).gameObject.SetActive(false);
        }

        #region 데미지 주변에서 하는 연산
        int ones = 0;
        int tens = 0;
        int hundreds = 0;
        int thousands = 0;
        int tenThousands = 0;
        #endregion

        string FontType = string.Empty;

        #region 텍스트 폰트
        // Type 0 is in-game damage with a "-" sign sprite and 60-unit digit spacing; type 1 is
        // promote experience with an "exp" badge, a 10-unit extra offset and digit sprites
        // prefixed "exp_".
        if (type == 0)
        {
            FontType = string.Empty;

            DamageFontList[FontIndex].GetComponent<UISprite>().width = 100;
            DamageFontList[FontIndex].GetComponent<UISprite>().height = 100;
            DamageFontList[FontIndex].GetComponent<UISprite>().spriteName = "-";

            for (int i = 0; i < DamageFontList[FontIndex].transform.childCount; i++)
            {
                DamageFontList[FontIndex].transform.GetChild(i).transform.localPosition = new Vector3((i + 1) * 60, 0, 0);
            }
        }
        else if (type == 1)
        {
            FontType = "exp_";

            DamageFontList[FontIndex].GetComponent<UISprite>().width = 106;
            DamageFontList[FontIndex].GetComponent<UISprite>().height = 58;
            DamageFontList[FontIndex].GetComponent<UISprite>().spriteName = "exp";

            int Offset = 10;
            for (int i = 0; i < DamageFontList[FontIndex].transform.childCount; i++)
            {
                if (i == 0)
                {
                    DamageFontList[FontIndex].transform.GetChild(i).transform.localPosition = new Vector3((i + 1) * 60 + Offset, 0, 0);
                }
                else
                {
                    DamageFontList[FontIndex].transform.GetChild(i).transform.localPosition = new Vector3((i + 1) * 60 + Offset, 0, 0);
                }
            }
        }
        #endregion

        switch (digitCount)
        {
            case 1:
                #region 1자리
                DamageFontList[FontIndex].transform.GetChild(0).GetComponent<UISprite>().spriteName = FontType + string.Empty + strDamage;
                #endregion
                break;
            case 2:
                #region 2자리
                tens = (Damage / 10);
                ones = Damage - (tens * 10);

                DamageFontList[FontIndex].transform.GetChild(0).GetComponent<UISprite>().spriteName = FontType + string.Empty + tens.ToString();
                DamageFontList[FontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = FontType + string.Empty + ones.ToString();
                #endregion
                break;
            case 3:
                #region 3자리
                // Splits the value into digits: 347 gives hundreds 3, tens 4 and ones 7, so the
                // sprites are "3", "4", "7", or "exp_3", "exp_4", "exp_7" for type 1.
                hundreds = (Damage / 100);
                tens = ((Damage - (hundreds * 100)) / 10);
                ones = Damage - (hundreds * 100) - (tens * 10);

                DamageFontList[FontIndex].transform.GetChild(0).GetComponent<UISprite>().spriteName = FontType + string.Empty + hundreds.ToString();
                DamageFontList[FontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = FontType + string.Empty + tens.ToString();
                DamageFontList[FontIndex].transform.GetChild(2).GetComponent<UISprite>().spriteName = FontType + string.Empty + ones.ToString();
                #endregion
                break;
            case 4:
                #region 4자리
                thousands = (Damage / 1000);
                hundreds = ((Damage - (thousands * 1000)) / 100);
                tens = ((Damage - (thousands * 1000) - (hundreds * 100)) / 10);
                ones = Damage - (thousands * 1000) - (hundreds * 100) - (tens * 10);

                DamageFontList[FontIndex].transform.GetChild(0).GetComponent<UISprite>().spriteName = FontType + string.Empty + thousands.ToString();
                DamageFontList[FontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = FontType + string.Empty + hundreds.ToString();
                DamageFontList[FontIndex].transform.GetChild(2).GetComponent<UISprite>().spriteName = FontType + string.Empty + tens.ToString();
                DamageFontList[FontIndex].transform.GetChild(3).GetComponent<UISprite>().spriteName = FontType + string.Empty + ones.ToString();
                #endregion
                break;
            case 5:
                #region 5자리
                tenThousands = (Damage / 10000);
                thousands = ((Damage % 10000) / 1000);
                hundreds = ((Damage % 10000 % 1000) / 100);
                tens = ((Damage % 10000 % 1000 % 100) / 10);
                ones = Damage % 10000 % 1000 % 100 % 10;

                DamageFontList[FontIndex].transform.GetChild(0).GetComponent<UISprite>().spriteName = FontType + string.Empty + tenThousands.ToString();
                DamageFontList[FontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = FontType + string.Empty + thousands.ToString();
                DamageFontList[FontIndex].transform.GetChild(2).GetComponent<UISprite>().spriteName = FontType + string.Empty + hundreds.ToString();
                DamageFontList[FontIndex].transform.GetChild(3).GetComponent<UISprite>().spriteName = FontType + string.Empty + tens.ToString();
                DamageFontList[FontIndex].transform.GetChild(4).GetComponent<UISprite>().spriteName = FontType + string.Empty + ones.ToString();
                #endregion
                break;
        }

        // Advance the ring index, wrapping after 9 so the eleventh number reuses the first object.
        FontIndex++;
        if (FontIndex >= 10)
        {
            FontIndex = 0;
        }

        // Shows the critical label only if the roll that produced this damage set isCri.
        CriEffect();
    }
    #endregion
    #region 크리티컬 발생 시
    /// <summary>
    /// Reads isCri from the last CriticalCheck or FeverCriticalCheck and shows a critical label
    /// from a 10-object pool, indexed like CreateEffect. The prefab needs two TweenScale and two
    /// TweenAlpha components, because both of each are restarted.
    /// </summary>
    private void CriEffect()
    {
        if (isCri)
        {
            GameObject obj = null;

            if (CriFontList.Count < 10)
            {
                obj = NGUITools.AddChild(FontPos, CriticalFont);

                CriFontList.Add(obj);
            }
            else
            {
                if (CriFontList[CriIndex] != null)
                {
                    CriFontList[CriIndex].SetActive(true);

                    for (int i = 0; i < 2; i++)
                    {
                        CriFontList[CriIndex].GetComponents<TweenScale>()[i].ResetToBeginning();
                        CriFontList[CriIndex].GetComponents<TweenScale>()[i].Play(true);

                        CriFontList[CriIndex].GetComponents<TweenAlpha>()[i].ResetToBeginning();
                        CriFontList[CriIndex].GetComponents<TweenAlpha>()[i].Play(true);
                    }
                    CriFontList[CriIndex].GetComponent<TweenPosition>().ResetToBeginning();
                    CriFontList[CriIndex].GetComponent<TweenPosition>().Play(true);
                }
            }

            CriIndex++;
            if (CriIndex >= 10)
            {
                CriIndex = 0;
            }
        }
    }

    /// <summary>
    /// Rolls 1 to 100 and doubles the damage when the roll is at most KitCritical. KitCritical 15
    /// doubles on 15 of 100 rolls; 0 never doubles, and 100 or more always does.
    /// </summary>
    public int CriticalCheck(int Damage)
    {
        int roll = UnityEngine.Random.Range(1, 101);

        if (roll <= KitCritical)
        {
            isCri = true;

            return Damage * 2;
        }
        else
        {
            isCri = false;

            return Damage;
        }
    }
    #endregion

    #region 크리티컬 체크 : 피버 타임
    /// <summary>
    /// Float roll from 0 to 101 against the summed FeverCritical stat. A stat of 10 gives roughly a
    /// 10 in 101 chance of doubling.
    /// </summary>
    int FeverCriticalCheck(int Damage)
    {
        float roll = UnityEngine.Random.Range(0f, 101f);

        if (roll <= StatInfo_Value(2))
        {
            isCri = true;

            return Damage * 2;
        }
        else
        {
            isCri = false;

            return Damage;
        }
    }
    #endregion

    #region 클릭 횟수에 대한 체크
    /// <summary>
    /// NGUI calls this with true on press and false on release; both go to TouchCheck with the
    /// current TouchCount.
    /// </summary>
    void SetCount(GameObject obj, bool isCheck)
    {
        TouchCheck(isCheck, TouchCount);
    }

    /// <summary>
    /// On press, in the Ingame scene it either damages the box or adds to the fever counter, and in
    /// the Promote scene it adds experience. On release it restores the box sprite and tilts the
    /// hand back. AutoPlay calls it directly with the same press and release pair.
    /// </summary>
    void TouchCheck(bool isCheck, int Damage)
    {
        if (isCheck)
        {
            // Implement ID minus 2000 picks the sound, so the default hand plays the first
            // SoundType value.
            SoundManager.EffectPlaySound(TouchBtn, (SoundManager.SoundType)(UserData.Implement.ID - 2000));

            if (GameManager.mainScene == MainScene.Ingame)
            {
                #region 잔여 TouchCount 체크
                // Count is clamped at 0, so this passes even after a clear; the isClear check
                // below keeps a second clear from firing until ClearResult resets it.
                if (0 <= Count && !isFever)
                {
                    int result = CriticalCheck(Damage);
                    // The saved count is reduced by the same amount but not clamped, so it can go
                    // below 0; Setting and ReSet treat 0 or less as a spent box.
                    Count -= result;
                    UserData.Box.TouchCount -= result;
                    Fever_Count++;

                    // 피버 게이지 연출
                    FeverGageBar();

                    if (Count <= 0)
                        Count = 0;

                    // 추가 핸드 수량 체크
                    if (UseKit)
                    {
                        // Each press costs one use, counted locally and in UserData. At 0 uses the
                        // hand is bought again automatically if the auto hand item is usable;
                        // otherwise the default hand goes on.
                        KitCount--;
                        UserData.Implement.UseCount -= 1;
                        if (KitCount <= 0)
                        {
                            #region 일일 미션 체크 로직
                            MissionManager.OneDayMissionCheck(2, true);
                            #endregion

                            DataManager.BoxImplementCheckSave(UserData.Implement.ID, 1);

                            // 핸드 사용 횟수 종료 시
                            if (AtuEtcItemUseCheck(AUTO_ETC_ITEM.IMPLEMENT))
                            {
                                // 아이템 사용 한 경우
                                BtnBuyHand(null);
                            }
                            else
                            {
                                // 아이템 사용 하지 않을때 기본값으로 초기화
                                DefaultHand();
                            }
                        }
                    }

                    // 데미지에 대한 정보 생성 및 폰트 리스트 초기화
                    CreateEffect(0, result);

                    // 박스 흔들림
                    BoxShake();

                    // Step에 대한 세팅
                    if (Count > Step1)
                    {
                        NowStep = 1;
                    }
                    else if (Count <= Step1 && Count > Step2)
                    {
                        NowStep = 2;
                    }
                    else
                    {
                        NowStep = 3;
                    }

                    // Stage from the Step thresholds. With Step1 60 and Step2 30, Count 45 is
                    // stage 2 and Count 20 is stage 3. ImageChange only renames the sprite for
                    // stages 2 and 3.
                    ImageChange(NowStep);

                    #region 버블 체크
                    // The "_cry" suffix marks the pressed look; the release branch strips it, so
                    // each press adds it at most once.
                    if (!BoxImage.spriteName.EndsWith("_cry"))
                    {
                        BoxImage.spriteName += "_cry";
                    }
                    #endregion

                    HandImage.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                    #region 이펙트 연출
                    EffectSc.Instance.EffectSetActive(EffectSc.EFFECT.HIT, true);
                    #endregion

                    #region 박스 클리어 시 처리
                    // Runs once per box. Without an active collection item, auto mode is ended by
                    // pushing TouchTime to its limit and unpausing so AutoPlay's loop can exit.
                    // Then the clear is recorded, Count is pinned to 0 and ClearBox rolls the
                    // reward.
                    if (0 >= Count && !isClear)
                    {
                        if (!AtuEtcItemUseCheck(GameSceneScript.AUTO_ETC_ITEM.COLLECTION))
                        {
                            if (GameState == AutoState.Auto)
                            {
                                TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
                                isStop = false;
                            }
                        }

                        #region 일일 미션 체크 로직
                        MissionManager.OneDayMissionCheck(1, true);
                        #endregion

                        DataManager.BoxInfoCheckSave(UserData.Box.ID, 1);

                        // Stays true until ClearResult, which blocks AutoClick from starting and
                        // keeps extra presses from clearing again.
                        isClear = true;
                        Count = 0;

                        HandImage.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -25));

                        ClearBox();
                    }
                    #endregion

                    #region 잔여 TouchCount 셋팅
                    SideBarSc.Instance.SetTextUI(ClearCount, Count);
                    #endregion
                }
                #endregion
                #region 피버 타임 체크
                else if (isFever)
                {
                    // Fever presses use the fever damage value and fever critical stat, never
                    // TouchCount or the hand's uses.
                    SoundManager.EffectPlaySound(TouchBtn, SoundManager.SoundType.TOUCH_BASE);

                    // IsFever_Count is raised before FerverBonusBox, which depends on the new
                    // total.
                    int result = FeverCriticalCheck(GameManager.FeverTouchValue());
                    IsFever_Count += result;

                    // 피버 보너스
                    FerverBonusBox(result);

                    if (isFever)
                    {
                        SetFeverCount();
                    }

                    CriEffect();

                    // 박스 흔들림
                    BoxShake();

                    // 버블 체크
                    if (!FeverBox.spriteName.EndsWith("_cry"))
                    {
                        FeverBox.spriteName += "_cry";
                    }

                    HandImage.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                    #region 이펙트 연출
                    EffectSc.Instance.EffectSetActive(EffectSc.EFFECT.HIT, true);
                    #endregion
                }
                #endregion
            }
            else if (GameManager.mainScene == MainScene.Promote)
            {
                // Promote presses roll the hand critical and add the result as experience for the
                // selected box level.
                int result = CriticalCheck(Damage);

                #region 강화 포인트 연출
                UserData.SaveBoxLevel temp = UserData.bLevel[UserData.PromoteBoxIndex];

                if (UserData.bLevel[UserData.PromoteBoxIndex].TouchCount < DataReader.Instance.GetBoxLevelData(temp.BoxLevel, temp.BoxID).TouchCount)
                {
                    // Experience is capped at the level's requirement: cap 500, current 490 and a
                    // result of 20 give 510, clamped to 500. Once full, presses no longer change
                    // it or the gauge.
                    UserData.bLevel[UserData.PromoteBoxIndex].TouchCount += result;

                    if (UserData.bLevel[UserData.PromoteBoxIndex].TouchCount >= DataReader.Instance.GetBoxLevelData(temp.BoxLevel, temp.BoxID).TouchCount)
                    {
                        UserData.bLevel[UserData.PromoteBoxIndex].TouchCount = DataReader.Instance.GetBoxLevelData(temp.BoxLevel, temp.BoxID).TouchCount;
                    }
                    PromoteExpGageBar();
                }
                #endregion

                #region 추가 핸드 수량 체크
                if (UseKit)
                {
                    KitCount--;
                    UserData.Implement.UseCount -= 1;
                    if (KitCount <= 0)
                    {
                        #region 일일 미션 체크 로직
                        MissionManager.OneDayMissionCheck(2, true);
                        #endregion

                        DataManager.BoxImplementCheckSave(UserData.Implement.ID, 1);

                        // 핸드 사용 횟수 종료 시
                        if (AtuEtcItemUseCheck(AUTO_ETC_ITEM.IMPLEMENT))
                        {
                            // 아이템 사용 한 경우
                            BtnBuyHand(null);
                        }
                        else
                        {
                            // 아이템 사용 하지 않을때 기본값으로 초기화
                            DefaultHand();
                        }
                    }
                }
                #endregion

                #region 데미지에 대한 정보 생성 및 폰트 리스트 초기화
                // Experience numbers use the type 1 font.
                CreateEffect(1, result);
                #endregion

                #region 박스 흔들림
                BoxShake();
                #endregion

                HandImage.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                #region 이펙트 연출
                EffectSc.Instance.EffectSetActive(EffectSc.EFFECT.HIT, true);
                #endregion

                SideBarSc.Instance.SetEquipHand();

            }
        }
        else
        {
            // Release strips "_cry" from whichever box is showing and puts the hand back at its
            // -25 degree rest angle.
            if (!isFever)
                BoxImage.spriteName = BoxImage.spriteName.Replace("_cry", string.Empty);
            else
                FeverBox.spriteName = FeverBox.spriteName.Replace("_cry", string.Empty);

            HandImage.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -25));
        }
    }
    #endregion

    #region 피버 보너스 체크 로직
    /// <summary>
    /// Pays a bonus each time the running fever total passes a multiple of 50. The remainder of the
    /// new total is smaller than the amount just added only if a boundary was crossed: 48 plus 3 is
    /// 51, and 51 mod 50 is 1, which is less than 3. Below a total of 200 each bonus is 50; from
    /// 200 on it is 100, judged on the new total, so 198 plus 4 gives 100.
    /// </summary>
    public void FerverBonusBox(int add)
    {
        if (IsFever_Count < 200)
        {
            if (IsFever_Count % 50 < add)
            {
                IsFerver_Bonus_Box += 50;

                FerverBonusBoxAni(0);

                FeverBonusIndex++;
                if (FeverBonusIndex > 3)
                {
                    FeverBonusIndex = 0;
                }
            }
        }
        else
        {
            if (IsFever_Count % 50 < add)
            {
                IsFerver_Bonus_Box += 100;

                FerverBonusBoxAni(1);

                FeverBonusIndex++;
                if (FeverBonusIndex > 3)
                {
                    FeverBonusIndex = 0;
                }
            }
        }
    }

    /// <summary>
    /// Four-object pool for the bonus label. FeverBonus.Count and FeverBonusIndex grow together for
    /// the first four, and later calls reuse objects and restart their tweens. Index 0 shows the 50
    /// sprite and 1 shows the 100 sprite.
    /// </summary>
    void FerverBonusBoxAni(int index)
    {
        GameObject obj = null;

        if (FeverBonus.Count < 4)
        {
            obj = NGUITools.AddChild(FontPos, BonusFont);

            FeverBonus.Add(obj);
        }
        else
        {
            if (FeverBonus[FeverBonusIndex] != null)
            {
                FeverBonus[FeverBonusIndex].gameObject.SetActive(true);
                FeverBonus[FeverBonusIndex].GetComponent<TweenPosition>().ResetToBeginning();
                FeverBonus[FeverBonusIndex].GetComponent<TweenPosition>().Play(true);

                FeverBonus[FeverBonusIndex].GetComponent<TweenAlpha>().ResetToBeginning();
                FeverBonus[FeverBonusIndex].GetComponent<TweenAlpha>().Play(true);
            }
        }

        if (index == 0)
        {
            FeverBonus[FeverBonusIndex].GetComponent<UISprite>().spriteName = "bonus_50";
        }
        else if (index == 1)
        {
            FeverBonus[FeverBonusIndex].GetComponent<UISprite>().spriteName = "bonus_100";
        }
    }
    #endregion
    #region 피버 게이지에 대한 정보 셋팅 로직
    /// <summary>
    /// The gauge fills by FeverPerValue per normal press: at 0.01 per press, 100 presses fill it.
    /// When full, the fever icon shows its touch marker and gets the FeverClick handler, which
    /// removes itself when clicked.
    /// </summary>
    public void FeverGageBar()
    {
        float f = Fever_Count * GameManager.FeverPerValue();

        if (f < 1)
        {
            FeverBar.fillAmount = Fever_Count * GameManager.FeverPerValue();
        }
        else
        {
            FeverBar.fillAmount = 1f;

            FeverTouchIcon.transform.FindChild("Touch").gameObject.SetActive(true);
            UIEventListener.Get(FeverTouchIcon).onClick = FeverClick;
        }
    }
    #endregion
    #region 강화 게이지에 대한 정보 셋팅 로직
    /// <summary>
    /// Sends the selected box level's progress to the promote panel's gauge and label.
    /// </summary>
    public void PromoteExpGageBar()
    {
        UserData.SaveBoxLevel temp = UserData.bLevel[UserData.PromoteBoxIndex];

        // 게이지 바에 대한 세팅
        PromoteSc.Instance.SetExpGageBar(temp);
        // 경험치 제한에 대한 정보 체크
        PromoteSc.Instance.SetExpLabel(temp);
    }
    #endregion

    #region 박스 클리어 상황에 따라 이미지 셋팅
    /// <summary>
    /// Stage 1 leaves the sprite alone. Stages 2 and 3 set Image plus the stage number, which also
    /// drops any "_cry" suffix that the caller adds back right away.
    /// </summary>
    public void ImageChange(int Step)
    {
        if (Step != 1)
        {
            BoxImage.spriteName = DataReader.Instance.GetBoxData(UserData.Box.ID).Image + Step.ToString();
        }
    }
    #endregion
    #region 박스 클리어 후 보상 지급 및 광고 추가 보상 박스 오픈
    /// <summary>
    /// Removes the press handler so the cleared box cannot be tapped, then sets RewardID: either
    /// the fixed 10093 on a failed roll or a RewardItem pick. isBeing keeps the save result for
    /// CompleteEffect. In auto mode it pauses when an auto box or collection item will act;
    /// otherwise it ends auto.
    /// </summary>
    public void ClearBox()
    {
        #region 클릭을 막기 위해 버튼 이벤트 비활성화
        UIEventListener.Get(TouchBtn).onPress = null;
        #endregion

        #region 확률적으로 꽝이 나오면 꽝인 상자로 보상 지급하는 로직
        if (FailFunction())
        {
            RewardID = 10093; // 꽝인 보상

            isBeing = UserData.SaveItemList(RewardID);
        }
        else
        {
            RandFunction(); // 아이템 랜덤 지급하는 로직

            isBeing = UserData.SaveItemList(RewardID);
        }
        #endregion

        #region 자동모드에서 보상 가공에 대한 체크
        if (GameState == AutoState.Auto)
        {
            if (AtuEtcItemUseCheck(AUTO_ETC_ITEM.BOX) || AtuEtcItemUseCheck(AUTO_ETC_ITEM.COLLECTION))
            {
                isStop = true;
            }
            else
            {
                TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
                isStop = false;
            }
        }
        #endregion

        #region 보상 이미지 셋팅(인게임 화면에서)
        CreateItem();
        #endregion
    }

    /// <summary>
    /// Pays out the shown reward and starts the next box. Type 0 adds the item, 1 plays an ad, 2
    /// converts the item's cost into coins; every type also pays the box's GetBox coins. It removes
    /// the reward image found by the path "Image/" plus RewardID, so CreateItem's naming must
    /// match.
    /// </summary>
    public void ClearResult(int Type)
    {
        // 상자 클리어 시 나타난 이미지 제거
        Destroy(transform.FindChild("Image/" + RewardID.ToString()).gameObject);

        if (Type == 0) // 보상 받기
        {
            UserData.AddItem(RewardID); // 보상 아이템 지급

            CollectionComplete();

            if (GameManager.mainScene == MainScene.Ingame)
            {
                if (GameState == AutoState.Auto)
                {
                    isStop = false;
                }
            }
        }
        else if (Type == 1) // 광고 추가 보기
        {
            #region 광고 정보 갱신
            UIManager.Instance.OnBtnUnityAds();
            #endregion

            #region 일일 미션 체크 로직
            MissionManager.OneDayMissionCheck(3, true);
            #endregion

            if (GameManager.mainScene == MainScene.Ingame)
            {
                if (GameState == AutoState.Auto)
                {
                    isStop = false;
                }
            }
        }
        else if (Type == 2) // 코인으로 바꾸기
        {
            #region 보상에 대한 코인 보상 셋팅
            UserData.Coin += DataReader.Instance.GetItemData(RewardID).Cost;
            UserData.CumulativeCoin += DataReader.Instance.GetItemData(RewardID).Cost;
            #endregion

            #region 일일 미션 체크 로직
            MissionManager.OneDayMissionCheck(3, true);
            #endregion

            if (GameManager.mainScene == MainScene.Ingame)
            {
                if (GameState == AutoState.Auto)
                {
                    isStop = false;
                }
            }
        }


		// This box payment is added for every Type, on top of the choice above.
		UserData.Coin += DataReader.Instance.GetBoxData(NowBox).GetBox;
        UserData.CumulativeCoin += DataReader.Instance.GetBoxData(NowBox).GetBox;
        PopupControl.Instance.PopupDestroy();

        // Counts every opened box; the review popup appears on the 20th, 40th and so on while no
        // review is recorded.
        UserData.OpenBoxCount++;
        if (!UserData.isReview && UserData.OpenBoxCount % 20 == 0)
        {
            PopupControl.Instance.ReviewPopup();
        }
		
        #region 상자 클리어 여부 셋팅
        // Cleared before reloading so presses and AutoClick work again on the next box.
        isClear = false;
        #endregion

        #region 추가장착 박스를 통한 클리어 여부
        // A usable auto box item means BtnBuyBox buys the same box again and its EquipBox runs
        // ReSet; otherwise ReSet loads whatever box is saved. Either path reaches Setting, which
        // registers the press handler again.
        if (AtuEtcItemUseCheck(AUTO_ETC_ITEM.BOX))
        {
            // 추가장착 상자가 적용되어있다면 추가장착 박스 장착 버튼 클릭 이벤트 실행
            if (UserData.Box.ID != 1000)
            {
                BtnBuyBox(null);
            }
            else
            {
                // 저장되어있던 상자 및 TouchCount 정보로 셋팅
                ReSet();
            }
        }
        else
        {
            // 저장되어있던 상자 및 TouchCount 정보로 셋팅
            ReSet();
        }
        #endregion

        Instance.PromoteBoxItemSetting();
    }

    // 보상 이미지 생성
    void CreateItem()
    {
        // The reward object goes under the "Image" child, named after RewardID, so ClearResult can
        // find and destroy it by path.
        GameObject obj = NGUITools.AddChild(transform.FindChild("Image").gameObject, ResultItem);
        obj.name = RewardID.ToString();

        // Blocks side bar input for the 1.6 second reveal; CompleteEffect unblocks it.
        SideBarSc.Instance.SetBlock(true);

        StartCoroutine("CompleteEffect");
    }

    IEnumerator CompleteEffect()
    {
        // Waits for the reveal before opening a popup or claiming the reward automatically.
        yield return new WaitForSeconds(1.6f);

        SideBarSc.Instance.SetBlock(false);

        // With the auto collection item usable, one charge is spent and the reward is claimed as
        // Type 0 without a popup; auto play is unpaused before that.
        if (AtuEtcItemUseCheck(AUTO_ETC_ITEM.COLLECTION))
        {
            AutoEtcItemUse(AUTO_ETC_ITEM.COLLECTION);
			
            isStop = false;

            ClearResult(0);
        }
        else
        {
            // isBeing from ClearBox picks which popup opens; both lead back to ClearResult.
            if (isBeing)
            {
                GameManager.PopupState = State.Select_GetItem;
                PopupControl.Instance.SelectPopup();
            }
            else
            {
                GameManager.PopupState = State.Base_GetItem;
                PopupControl.Instance.GetItemPopup();
            }
        }
    }

    /// <summary>
    /// 박스ID에 맞는 보상에 대한 정보 확률 세팅
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int RewardItem(int ID)
    {
        // 상자 데이터 정보 셋팅
        BoxData data = DataReader.Instance.GetBoxData(ID);

        List<int> gradeItems = new List<int>();     // 등급에 대한 정보 리스트

        // 상자 데이터를 통해 보상에 대한 ID 정보 셋팅
        int val = UnityEngine.Random.Range(0, 101);

        // 중복 방지
        GradeList.Clear();
        // Item_1 to Item_5 are used as grade IDs and Item_Grade_1 to Item_Grade_5 as their percent
        // weights, matched by position.
        GradeList.Add(data.Item_1);
        GradeList.Add(data.Item_2);
        GradeList.Add(data.Item_3);
        GradeList.Add(data.Item_4);
        GradeList.Add(data.Item_5);

        PerList.Clear();
        PerList.Add(data.Item_Grade_1);
        PerList.Add(data.Item_Grade_2);
        PerList.Add(data.Item_Grade_3);
        PerList.Add(data.Item_Grade_4);
        PerList.Add(data.Item_Grade_5);

        int grade = 0;

        #region 등급에 대한 확률 연산
        // Walks the grades, subtracting each weight until the roll fits. With weights 50, 30 and
        // 20 and a roll of 65: 65 is above 50, leaving 15, and 15 is at most 30, so the second
        // grade wins. A roll of 0 always takes the first grade with a nonzero ID, and boundary
        // values go to the earlier grade.
        for (int i = 0; i < GradeList.Count; i++)
        {
            // A grade ID of 0 marks an empty slot; its weight is skipped and not subtracted.
            if (GradeList[i] != 0)
            {
                if (val <= PerList[i])
                {
                    grade = GradeList[i];
                    break;
                }

                val -= PerList[i];
            }
        }
        #endregion

        #region 보상 아이템 확률 연산
        // If the roll exceeds every weight, grade stays 0 and this collects items whose Grade is
        // 0.
        for (int i = 0; i < DataReader.Instance.ItemDataList.Count; i++)
        {
            if (DataReader.Instance.ItemDataList[i].Grade == grade)
            {
                gradeItems.Add(DataReader.Instance.ItemDataList[i].ID);
            }
        }

        // No items of the chosen grade fall back to the same 10093 reward used for a failed roll.
        if (gradeItems.Count == 0)
        {
            return 10093;
        }

        // Uniform pick among the grade's items; the integer max is exclusive, so every index is
        // valid.
        val = UnityEngine.Random.Range(0, gradeItems.Count);
        #endregion

        return gradeItems[val];
    }

    /// <summary>
    /// Before reloading, a spent non-default box, with a saved count of 0 or less, opens its buy
    /// widget, since the preview name still holds that box's ID. The save then falls back to box
    /// 1000 with a fresh stat-reduced count. Setting then reloads everything and registers the
    /// press handler again.
    /// </summary>
    public void ReSet()
    {
        #region 상자 비활성화 체크
        if (UserData.Box.ID == 1000)
        {
            // 기본 상자는 추가장착 버튼 비활성화
            EquipBoxBtn.SetActive(false);
        }
        else
        {
            // 기본 상자가 아닐때 추가장착 버튼 활성화
            EquipBoxBtn.SetActive(true);
        }
        #endregion

        #region 선택한 상자의 touchcount가 0인지 체크 및 밑에서 false처리를 하는 이유는 위에 서 반복 연산을 줄이기 위한 로직
        if (UserData.Box.ID != 1000 && UserData.Box.TouchCount <= 0)
        {
            // 기본 상자로 변경 & 기본 TouchCount 갱신 및 추가 장착 버튼 비활성화
            ActiveEuquipBox(true);

            UserData.Box.ID = DataReader.Instance.GetBoxData(1000).ID;
            UserData.Box.TouchCount = DataReader.Instance.GetBoxData(1000).TouchCount - (int)(DataReader.Instance.GetBoxData(1000).TouchCount * (StatInfo_Value(0) / 100f));

            EquipBoxBtn.SetActive(false);
        }
        #endregion

        // 새로운 상자 정보로 셋팅
        Setting();

        // 사이드바 남은 횟수 셋팅
        SideBarSc.Instance.SetTextUI(ClearCount, Count);
    }
    #endregion
    #region 두들기기 시 흔들림에 대한 처리
    /// <summary>
    /// Shakes whichever box is currently visible, the normal box or the fever box.
    /// </summary>
    public void BoxShake()
    {
        if (!isFever)
            iTween.ShakePosition(BoxImage.gameObject, iTween.Hash("x", 0.05f, "y", 0.01f, "time", 0.1f));
        else
            iTween.ShakePosition(FeverBox.gameObject, iTween.Hash("x", 0.05f, "y", 0.01f, "time", 0.1f));
    }
    #endregion
    #region 자동 터치에 대한 셋팅
    /// <summary>
    /// When not in auto mode, it starts auto play unless a cleared box is waiting. When already in
    /// auto mode, it pushes TouchTime to the limit, so the loop ends after the tap in progress; a
    /// second click therefore stops auto mode.
    /// </summary>
    public void AutoClick(GameObject obj)
    {
        SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

        if (GameState != AutoState.Auto)
        {
            if (Instance.isClear) // 클리어가 활성화되어있다면 return
                return;

            isStop = false;

            AutoStart();
        }
        else
        {
            // 차후 터치 시 자동모드 종료 여부에 대한 체크에 대한 변수
            isStop = false;
            TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
        }
    }

    /// <summary>
    /// The GameState check keeps a second click from starting a second AutoPlay coroutine.
    /// </summary>
    public void AutoStart()
    {
        if (GameState != AutoState.Auto)
        {
            GameState = AutoState.Auto;

            StartCoroutine("AutoPlay");
        }
    }

    /// <summary>
    /// Each round waits the tap interval minus 0.05 s, presses, waits 0.05 s, releases, and adds
    /// the interval to TouchTime. With interval 0.5 and limit 30 that is 60 taps. Paused rounds
    /// yield a frame and count no time.
    /// </summary>
    IEnumerator AutoPlay()
    {
        AutoBtn.transform.FindChild("Enable").gameObject.SetActive(true);

        StartCoroutine(AutoBarUI());

        // 정해진 시간동안 진행되는 코드
        while (TouchTime < DataManager.AutoInfo(1, UserData.AutoLevel))
        {
            // 유저가 터치하지 않았을때의 코드
            if (!isStop)
            {
                // The tap sound follows the equipped implement; during fever the base touch sound
                // plays instead.
                if (!isFever)
                {
                    SoundManager.EquipAudioSourcePlay(AutoBtn.transform.FindChild("Enable").gameObject, (SoundManager.SoundType)(UserData.Implement.ID - 2000));
                }
                else
                {
                    SoundManager.EquipAudioSourcePlay(AutoBtn.transform.FindChild("Enable").gameObject, SoundManager.SoundType.TOUCH_BASE);
                }

                yield return new WaitForSeconds((DataManager.AutoInfo(2, UserData.AutoLevel) - 0.05f));
                TouchCheck(true, TouchCount);
                AutoBtn.GetComponent<UISprite>().spriteName = "auto_1";
                yield return new WaitForSeconds(0.05f);
                TouchCheck(false, TouchCount);
                AutoBtn.GetComponent<UISprite>().spriteName = "auto_2";
                // Time is counted by the configured interval, not by real time, so pauses and
                // frame hitches do not shorten the run.
                TouchTime += DataManager.AutoInfo(2, UserData.AutoLevel);
            }
            else
            {
                yield return null;
            }
        }

        // 변수값 초기화
        GameState = AutoState.Normal;

        AutoBtn.transform.FindChild("Enable").gameObject.SetActive(false);
        AutoBtn.GetComponent<UISprite>().spriteName = "auto_1";
        TouchTime = 0;
    }

    IEnumerator AutoBarUI()
    {
        // 전체 시간
        float totalTime = DataManager.AutoInfo(1, UserData.AutoLevel) * 2.6f;
        // The bar uses 2.6 times the auto limit but stops at 60% remaining, which is after 1.04
        // times the limit in real seconds. A limit of 30 gives a total of 78, stopping at 46.8
        // left after 31.2 s.
        float leftTime = DataManager.AutoInfo(1, UserData.AutoLevel) * 2.6f;


        while (true)
        {
            if (!isStop)
            {
                // Drains only while not paused, using real frame time, unlike AutoPlay's interval
                // counting.
                leftTime -= Time.deltaTime;
                float percent = leftTime / totalTime;

                if (percent <= 0.6f)
                {
                    break;
                }

                AutoBtn.transform.FindChild("bar").GetComponent<UISprite>().fillAmount = percent;
            }

            // Also stops once AutoPlay's counted time reaches the limit, whichever comes first.
            if (TouchTime >= DataManager.AutoInfo(1, UserData.AutoLevel))
            {
                break;
            }

            yield return null;
        }

        // The bar is emptied when either exit is taken.
        AutoBtn.transform.FindChild("bar").GetComponent<UISprite>().fillAmount = 0;
    }

    /// <summary>
    /// Sets isStop to isCheck; code outside the tap loop uses this to pause or resume auto play.
    /// </summary>
    public void AutoStopSetting(bool isCheck)
    {
        #region 자동모드에서 보상에 대한 세팅

        if (!isCheck)
        {
            isStop = false;
        }
        else
        {
            isStop = true;
        }

        #endregion
    }
    #endregion

    #region 피버모드 시작 및 내용
    #region 피버 버튼 클릭(행동 셋팅)
    /// <summary>
    /// Starts fever: isFever sends presses to the fever counter, and the icon's handler is removed
    /// so it cannot start twice. The normal box, its count text and the hand sprite are hidden or
    /// saved and swapped for the fever box. That box uses atlas 8 and box 1008's image, following
    /// the ID minus 1000 atlas rule.
    /// </summary>
    public void FeverClick(GameObject obj)
    {
        isFever = true;

        // 버튼 이벤트 제거
        UIEventListener.Get(FeverTouchIcon).onClick = null;

        SoundManager.SetSoundSource(SoundManager.SoundType.FEVER, false, false);

        // 기본 상자는 비활성화
        BoxImage.gameObject.SetActive(false);

        // 상자 카운트 잠시 저장
        SaveCountLabel = BoxCount.text;
        BoxCount.text = string.Empty;

        FeverBox.atlas = BoxAtlas_8;
        FeverBox.spriteName = DataReader.Instance.GetBoxData(1008).Image;
        FeverBox.gameObject.SetActive(true);
        FeverEffectBox.SetActive(true);

        obj.transform.FindChild("Touch").gameObject.SetActive(false);
        FeverLabel.SetActive(true);
        FeverLevel.text = "0";

        FeverTimeImage.gameObject.SetActive(true);

        // 핸드
        SaveHandLabel = HandImage.spriteName;
        HandImage.spriteName = "hand";

        FeverBonusAnimation();

        StartCoroutine("CreateTouchImage");

        StartCoroutine("FeverTimeStart");
    }

    /// <summary>
    /// Places three touch hints 1.5 s apart at random spots, x from -110 to 250 and y from -133 to
    /// 145. The integer max is exclusive.
    /// </summary>
    IEnumerator CreateTouchImage()
    {
        int i = 0;

        while (i < 3)
        {
            GameObject obj = NGUITools.AddChild(TouchPos, FeverTouch);

            int xPos = UnityEngine.Random.Range(-110, 251);
            int yPos = UnityEngine.Random.Range(-133, 146);

            obj.transform.localPosition = new Vector3(xPos, yPos, 0);

            yield return new WaitForSeconds(1.5f);

            i++;
        }
    }
    #endregion
    #region 피버 타임 처리
    /// <summary>
    /// Runs while FeverTime is at most box 1008's TouchTime, in 0.05 s steps, draining the gauge by
    /// 0.005 each step, so a full gauge empties in 200 steps. At the end it ends any auto run,
    /// restores the music and opens the fever popup; isFever stays true until FeverEnd.
    /// </summary>
    IEnumerator FeverTimeStart()
    {
        int yPos = 0;

        int time = DataReader.Instance.GetBoxData(1008).TouchTime;

        while (FeverTime <= time)
        {
            // 피버 진행중에 쏟아지는 (★) 셋팅
            if (FeverTime % 1 < 0.05f)
            {
                // Fires on steps where FeverTime is within 0.05 of a whole number, about once a
                // second. It moves a random star to x -450 and a y from -400 to 899 and starts its
                // fall; a star already moving is simply restarted.
                StarIndex = UnityEngine.Random.Range(0, StarList.Count);
                yPos = UnityEngine.Random.Range(-400, 900);

                StarList[StarIndex].SetActive(true);
                StarList[StarIndex].transform.localPosition = new Vector3(-450, yPos, 0);

                FeverAnimation(StarList[StarIndex]);
            }

            yield return new WaitForSeconds(0.05f);
            FeverBar.fillAmount -= 0.005f;
            FeverTime += 0.05f;
        }

        // Pushing TouchTime to the limit and unpausing lets a running AutoPlay loop exit.
        TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
        isStop = false;

        // 효과음 재생
        SoundManager.SetSoundSource(SoundManager.SoundType.BGM, false, false);

        FeverEffectBox.SetActive(false);

        PopupControl.Instance.FeverPopup();

        yield return null;
    }
    #endregion
    #region 페버 타임 팝업 확인 버튼 클릭 또는 화면 터치로 인한 피버 종료 체크, 보상 연산 및 출력
    // 퍼버 타임 모드 종료 로직 : 보상 처리 및 변수 리셋 등

    // 보상 처리
    public void FeverEnd()
    {
        // Pays fever damage times FeverBoxValue plus the bonus coins. With a total of 120 and
        // value 2, the bonuses at 50 and 100 give 100, so the payout is 240 plus 100, which is
        // 340. Cumulative coins get the same amount.
        UserData.Coin += (IsFever_Count * GameManager.FeverBoxValue()) + IsFerver_Bonus_Box;
        UserData.CumulativeCoin += (IsFever_Count * GameManager.FeverBoxValue()) + IsFerver_Bonus_Box;

        ClearCount = UserData.Coin;
        CumulativeBox = UserData.CumulativeCoin;

        // 변수 리셋
        isFever = false;
        // Resetting FeverTime here is what lets the next FeverTimeStart run its full length.
        FeverTime = 0;
        FeverBar.fillAmount = 0;
        Fever_Count = 0;
        IsFever_Count = 0;
        IsFerver_Bonus_Box = 0;

        FeverLabel.SetActive(false);

        BoxImage.gameObject.SetActive(true);
        FeverBox.gameObject.SetActive(false);

        FeverTimeImage.SetActive(false);

        // 피버 타임 아이콘 내 touch 이미지 비활성화
        FeverTouchIcon.transform.FindChild("Touch").gameObject.SetActive(false);

        // 저장된 핸드 정보로 이미지 셋팅
        HandImage.spriteName = SaveHandLabel;

        // 코인리 출력 연출
        SideBarSc.Instance.SetCoinBar();

        // 상자 카운트 저장해놨던 데이터 돌려주기
        BoxCount.text = SaveCountLabel;
    }
    #endregion
    #region 피버 토치 보너스 연출
    // 피버 토치 보너스 연출
    public void FeverBonusAnimation()
    {
        // Starts the banner at 3x and shrinks it to 1x in 0.1 s; iTween then calls BonusShake by
        // name.
        FeverTimeImage.transform.localScale = new Vector3(3f, 3f, 3f);

        Hashtable animValue = new Hashtable();
        animValue.Add("scale", new Vector3(1f, 1f, 1f));
        animValue.Add("islocal", true);
        animValue.Add("easytype", iTween.EaseType.easeInCubic);
        animValue.Add("onCompleteTarget", this.gameObject);
        animValue.Add("onComplete", "BonusShake");
        animValue.Add("time", 0.1f);
        animValue.Add("delay", 0f);
        iTween.ScaleTo(FeverTimeImage, animValue);
    }

    void BonusShake()
    {
        iTween.ShakePosition(FeverTimeImage, iTween.Hash("x", 0.1f, "y", 0.05f, "time", .5f, "delay", 0f));
    }
    #endregion
    #region 피버 모드 연출
    // 피버 모드에 대한 연출
    public void FeverAnimation(GameObject obj)
    {
        // Sends the star 2 s toward (-x + 300, y - 500) in local space: from x -450 it ends at x
        // 750, 500 units lower. MoveEnd deactivates it so FeverTimeStart can reuse it.
        int xpos = (int)obj.transform.localPosition.x;
        int ypos = (int)obj.transform.localPosition.y;

        Hashtable ani = new Hashtable();
        ani.Add("islocal", true);
        ani.Add("position", new Vector3(((-xpos) + 300), (ypos - 500), 0));
        ani.Add("onCompleteTarget", this.gameObject);
        ani.Add("onCompleteParams", obj);
        ani.Add("onComplete", "MoveEnd");
        ani.Add("time", 2f);
        iTween.MoveTo(obj, ani);
    }

    public void MoveEnd(GameObject obj)
    {
        obj.SetActive(false);
    }
    #endregion

    #region 피버 레벨에 대한 정보 셋팅
    /// <summary>
    /// Shows the fever total and scales the label to 1.3 in 0.01 s; iTween then calls LabelBack by
    /// name to return it to 1.
    /// </summary>
    public void SetFeverCount()
    {
        FeverLevel.text = IsFever_Count.ToString();

        Hashtable ani = new Hashtable();
        ani.Add("scale", new Vector3(1.3f, 1.3f, 1.3f));
        ani.Add("onCompleteTarget", this.gameObject);
        ani.Add("onComplete", "LabelBack");
        ani.Add("time", 0.01f);
        iTween.ScaleTo(FeverLevel.gameObject, ani);
    }

    public void LabelBack()
    {
        Hashtable ani = new Hashtable();
        ani.Add("scale", new Vector3(1f, 1f, 1f));
        ani.Add("time", 0.01f);
        iTween.ScaleTo(FeverLevel.gameObject, ani);
    }
    #endregion
    #endregion

    #region 다음 보상 박스 아이콘 클릭 이벤트
    /// <summary>
    /// Each click flips the list state, plays its scale tween forward to open or backward to close,
    /// and turns the arrow to match.
    /// </summary>
    public void NextBackClick(GameObject obj)
    {
        NextBackListOption = !NextBackListOption;

        GameObject BGList = obj.transform.FindChild("BGList").gameObject;
        GameObject Arrow = obj.transform.FindChild("Arrow").gameObject;

        if (NextBackListOption)
        {
            BGList.GetComponent<TweenScale>().Play(true);

            Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        }
        else
        {
            BGList.GetComponent<TweenScale>().Play(false);

            Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }
    #endregion
    #region 상시 토치모드 아이콘 클릭 이벤트
    /// <summary>
    /// Starts open, so the first click plays the position tween forward to hide the panel and turns
    /// the arrow 180 degrees.
    /// </summary>
    public void TopInfoBtnClick(GameObject obj)
    {
        TopInfoOption = !TopInfoOption;

        GameObject Arrow = obj.transform.FindChild("Arrow").gameObject;

        if (TopInfoOption)
        {
            obj.GetComponent<TweenPosition>().Play(false);

            Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            obj.GetComponent<TweenPosition>().Play(true);

            Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        }
    }
    #endregion

    #region 강화 버튼 클릭에 대한 이벤트 : 선행 레벨 체크 및 연산 이벤트
    /// <summary>
    /// Buys the next level of the selected box with coins. Too few coins opens the exception popup
    /// with the BOX tab; otherwise the cost is paid, the level is raised, its experience is reset
    /// to 0 and the promote panel is refreshed. The level-up goes through without a check that
    /// experience is full.
    /// </summary>
    public void PromoteLavelBtnClick(GameObject obj)
    {
        SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

        UserData.SaveBoxLevel temp = UserData.bLevel[UserData.PromoteBoxIndex];

        if (DataReader.Instance.GetBoxLevelData(temp.BoxLevel, temp.BoxID).Cost > UserData.Coin)
        {
            CoinTapState = CoinTapName.BOX;
            PopupControl.Instance.ExceptionPopup();
        }
        else
        {
            SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BUY);

            UserData.Coin -= DataReader.Instance.GetBoxLevelData(temp.BoxLevel, temp.BoxID).Cost;
            temp.BoxLevel++;
            temp.TouchCount = 0;

            // 추가된 내용 갱신
            PromoteSc.Instance.SetExpGageBar(temp); // 강화 게이지 셋팅
            PromoteSc.Instance.SetExpLabel(temp); // 강화 포인트 최대값 셋팅
            PromoteSc.Instance.SetLavel(temp); // 강화 레벨
            PromoteSc.Instance.SetLavelBtnLabel(temp); // 강화비용 변경

            PromoteSc.Instance.LevelUpEffect();

            PromoteSc.Instance.NextItem(); // 강화에 대한 다음 정보

            PromoteSc.Instance.LevelUpItem(); // 강화 되었을때 해당 슬롯에 대한 정보

            ClearCount = UserData.Coin;
            SideBarSc.Instance.SetTextUI(ClearCount, Count);
        }
    }
    #endregion

    #region 오토 터치 팝업 활성화
    public void HandUpgradeBtnClick(GameObject obj)
    {
        SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

        PopupControl.Instance.AutoEnchantPopup();
    }
    #endregion

    #region 적용된 강화 아이템 이미지 셋팅 로직
    /// <summary>
    /// Shows the promotion item sprites for a box's four slots. In the Ingame scene it uses the
    /// bLevel entry for the equipped box, and entries checked before that one clear the slots; with
    /// no match, or an empty list, the slots are left cleared or unchanged. In the Promote scene it
    /// uses the selected entry and also toggles each slot's Item child.
    /// </summary>
    public void PromoteBoxItemSetting()
    {
        if (GameManager.mainScene == MainScene.Ingame)
        {

            #region 유저 데이터에 등록된 정보중 저장된 강화 아이템 슬롯 셋팅
            for (int i = 0; i < UserData.bLevel.Count; i++)
            {
                if (UserData.bLevel[i].BoxID == UserData.Box.ID)
                {
                    for (int j = 0; j < UserData.bLevel[i].piSlot.Count; j++)
                    {
                        if (UserData.bLevel[i].piSlot[j].ID != 0)
                        {
                            PromoteItemData data = DataReader.Instance.GetPromoteItemData(UserData.bLevel[i].piSlot[j].ID);

                            // 박스 상단 장착된 에셋 셋팅
                            Instance.BoxPromoteImage[j].gameObject.SetActive(true);
                            Instance.BoxPromoteImage[j].spriteName = data.Image;
                            // 인게임에서 맨 하단 이미지 셋팅
                            Instance.PromoteEquipSlotList[j].transform.FindChild("Item").GetComponent<UISprite>().spriteName = data.Image;
                            Instance.PromoteEquipSlotList[j].transform.FindChild("type").gameObject.SetActive(false);
                        }
                        else
                        {
                            // 비활성화 처리
                            Instance.BoxPromoteImage[j].gameObject.SetActive(false);

                            Instance.BoxPromoteImage[j].spriteName = null;
                            Instance.PromoteEquipSlotList[j].transform.FindChild("Item").GetComponent<UISprite>().spriteName = null;
                            Instance.PromoteEquipSlotList[j].transform.FindChild("type").gameObject.SetActive(true);
                        }
                    }
                    // Stops at the first entry for the equipped box, so later entries cannot clear
                    // what was just set.
                    break;
                }
                else
                {
                    // 이미지 초기화 처리
                    for (int j = 0; j < 4; j++)
                    {
                        Instance.BoxPromoteImage[j].gameObject.SetActive(false);

                        Instance.BoxPromoteImage[j].spriteName = null;
                        Instance.PromoteEquipSlotList[j].transform.FindChild("Item").GetComponent<UISprite>().spriteName = null;
                        Instance.PromoteEquipSlotList[j].transform.FindChild("type").gameObject.SetActive(true);
                    }
                }
            }
            #endregion

        }
        else if (GameManager.mainScene == MainScene.Promote)
        {
            for (int i = 0; i < UserData.bLevel[UserData.PromoteBoxIndex].piSlot.Count; i++)
            {
                if (UserData.bLevel[UserData.PromoteBoxIndex].piSlot[i].ID != 0)
                {
                    PromoteItemData data = DataReader.Instance.GetPromoteItemData(UserData.bLevel[UserData.PromoteBoxIndex].piSlot[i].ID);

                    // 박스 상단 장착된 에셋 셋팅
                    Instance.BoxPromoteImage[i].gameObject.SetActive(true);
                    Instance.BoxPromoteImage[i].spriteName = data.Image;
                    // 인게임에서 맨 하단 이미지 셋팅
                    Instance.PromoteEquipSlotList[i].transform.FindChild("Item").gameObject.SetActive(true);
                    Instance.PromoteEquipSlotList[i].transform.FindChild("Item").GetComponent<UISprite>().spriteName = data.Image;
                    Instance.PromoteEquipSlotList[i].transform.FindChild("type").gameObject.SetActive(false);
                }
                else
                {
                    // 비활성화 처리
                    Instance.BoxPromoteImage[i].gameObject.SetActive(false);

                    Instance.BoxPromoteImage[i].spriteName = null;
                    Instance.PromoteEquipSlotList[i].transform.FindChild("Item").gameObject.SetActive(false);
                    Instance.PromoteEquipSlotList[i].transform.FindChild("Item").GetComponent<UISprite>().spriteName = null;
                    Instance.PromoteEquipSlotList[i].transform.FindChild("type").gameObject.SetActive(true);
                }
            }
        }
    }
    #endregion

    #region 스탯 정보 셋팅값
    /// <summary>
    /// Adds one stat column over every box level the user has: 0 is the box count reduction
    /// percent, 1 is the hand uses bonus percent, 2 is the fever critical chance. Levels giving 5
    /// and 10 yield 15. Any other type returns 0.
    /// </summary>
    public float StatInfo_Value(int type)
    {
        float val = 0;

        for (int i = 0; i < UserData.bLevel.Count; i++)
        {
            BoxLevelData temp = DataReader.Instance.GetBoxLevelData(UserData.bLevel[i].BoxLevel, UserData.bLevel[i].BoxID);

            if (type == 0)
            {
                val += temp.BoxTouchCount;
            }

            if (type == 1)
            {
                val += temp.WeaponTouchCount;
            }

            if (type == 2)
            {
                val += temp.FeverCritical;
            }
        }

        return val;
    }
    #endregion

    /// <summary>
    /// Rebuilds the item lookup, then lights the collection new-icon if any collection has every
    /// listed item in at least its required count. A collection with no listed items counts as
    /// complete, since 0 of 0 matches.
    /// </summary>
    public void CollectionComplete()
    {
        bool isCheck = false;

        #region 캐싱처리
        UserData.ItemDic = new Dictionary<int, UserData.SaveItemData>();

        for (int i = 0; i < DataReader.Instance.ItemDataList.Count; i++)
        {
            // The dictionary is keyed by item ID, so later lookups need every required item ID to
            // be present, or the indexer throws KeyNotFoundException.
            UserData.ItemDic[UserData.ItemList[i].ID] = UserData.ItemList[i];
        }
        #endregion

        for (int i = 0; i < DataReader.Instance.CollectionDataList.Count; i++)
        {
            CollectionData temp = DataReader.Instance.CollectionDataList[i];

            List<bool> isOwned = new List<bool>();

            int val = 0;
            int max = 0;

            #region 목록 아이템 아이콘 체크
            if (temp.Item_1 != 0)
            {
                if (temp.Item_1_Count > UserData.ItemDic[temp.Item_1].Count)
                {
                    isOwned.Add(false);
                }
                else
                {
                    isOwned.Add(true);
                }

                max += 1;
            }

            if (temp.Item_2 != 0)
            {
                if (temp.Item_2_Count > UserData.ItemDic[temp.Item_2].Count)
                {
                    isOwned.Add(false);
                }
                else
                {
                    isOwned.Add(true);
                }

                max += 1;
            }

            if (temp.Item_3 != 0)
            {
                if (temp.Item_3_Count > UserData.ItemDic[temp.Item_3].Count)
                {
                    isOwned.Add(false);
                }
                else
                {
                    isOwned.Add(true);
                }

                max += 1;
            }

            if (temp.Item_4 != 0)
            {
                if (temp.Item_4_Count > UserData.ItemDic[temp.Item_4].Count)
                {
                    isOwned.Add(false);
                }
                else
                {
                    isOwned.Add(true);
                }

                max += 1;
            }

            if (temp.Item_5 != 0)
            {
                if (temp.Item_5_Count > UserData.ItemDic[temp.Item_5].Count)
                {
                    isOwned.Add(false);
                }
                else
                {
                    isOwned.Add(true);
                }

                max += 1;
            }

            for (int j = 0; j < isOwned.Count; j++)
            {
                if (isOwned[j])
                {
                    val += 1;
                }
            }
            #endregion

            // Stops at the first complete collection; one is enough for the icon.
            if (val == max)
            {
                isCheck = true;

                break;
            }
        }

        if (isCheck)
        {
            SideBarSc.Instance.CollectionBtn.transform.FindChild("New_Icon").gameObject.SetActive(true);
        }
        else
        {
            SideBarSc.Instance.CollectionBtn.transform.FindChild("New_Icon").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs every frame from Update. Employed jobs that reach their maximum are paid and their
    /// timer restarted when BankOpen is set, except in the Job scene. A full job without BankOpen
    /// lights the job new-icon and ends the scan.
    /// </summary>
    public void JobComplete()
    {
        bool isCheck = false;

        for (int i = 0; i < UserData.Job.Count; i++)
        {
            UserData.SaveJob temp = UserData.Job[i];

            int now = 0;

            if (temp.Employ)
            {
                now = DataManager.JobGetBox(temp);
                int max = DataManager.JobGetMaxBox(temp);

                #region 알림 아이콘 활성화 처리
                if (now >= max)
                {
                    if (temp.BankOpen)
                    {
                        if (GameManager.mainScene != MainScene.Job)
                        {
                            // Restarting the job clock here is what keeps the same full job from
                            // being paid again next frame.
                            temp.JobStartTime = DateTime.Now.ToString();
                            UserData.Coin += max;
                            UserData.CumulativeCoin += max;

                            EquipCoin();
                        }
                    }
                    else
                    {
                        isCheck = true;
                        break;
                    }
                }
                #endregion
            }
        }

        #region 알림 아이콘 활성화 처리
        if (isCheck)
        {
            SideBarSc.Instance.JobBtn.transform.FindChild("New_Icon").gameObject.SetActive(true);
        }
        else
        {
            SideBarSc.Instance.JobBtn.transform.FindChild("New_Icon").gameObject.SetActive(false);
        }
        #endregion
    }

    #region 유저가 모든 직원에게 보상을 받지 못했다면 보상 정보 셋팅
    /// <summary>
    /// Runs once from Start. It collects every full, BankOpen, employed job in a single sum, pays
    /// it, restarts those clocks and shows one popup with the total. Returns true if anything was
    /// paid, which makes Start skip its other popups.
    /// </summary>
    public bool UserJoinJobGetBox()
    {
        int CalcMax = 0;

        bool IsCheck = false;

        for (int i = 0; i < UserData.Job.Count; i++)
        {
            UserData.SaveJob temp = UserData.Job[i];

            int now = 0;

            if (temp.Employ)
            {
                now = DataManager.JobGetBox(temp);
                int max = DataManager.JobGetMaxBox(temp);

                #region 외출한 직원들의 코인 지급 연산
                if (now >= max)
                {
                    if (temp.BankOpen)
                    {
                        IsCheck = true;
                        temp.JobStartTime = DateTime.Now.ToString();
                        CalcMax += max;
                    }
                }
                #endregion
            }
        }

        if (IsCheck)
        {
            UserData.Coin += CalcMax;
            UserData.CumulativeCoin += CalcMax;
            EquipCoin();
            PopupControl.Instance.JoinGetBoxPopup(CalcMax);
        }

        return IsCheck;
    }
    #endregion

    /// <summary>
    /// Hooks all three icons to one handler, which tells them apart by object name, and turns every
    /// toggle off.
    /// </summary>
    public void SetAutoEtcItemBtn()
    {
        for (int i = 0; i < AutoIcon.Length; i++)
        {
            UIEventListener.Get(AutoIcon[i]).onClick = AutoEtcItemBtnClick;
        }

        for (int i = 0; i < AutoEtcItem.Length; i++)
        {
            AutoEtcItem[i] = false;
        }
    }

    /// <summary>
    /// Toggles an auto item only if the user owns at least one: box_icon checks item 130000 for
    /// slot 0, collect_icon checks 130001 for slot 1, tool_icon checks 130002 for slot 2. With none
    /// owned, even turning the toggle off is ignored.
    /// </summary>
    public void AutoEtcItemBtnClick(GameObject obj)
    {
        bool isCheck = false;

        if (obj.name == "box_icon")
        {
            for (int i = 0; i < UserData.EtcItem.Count; i++)
            {
                if (UserData.EtcItem[i].ID == 130000)
                {
                    if (UserData.EtcItem[i].Count > 0)
                    {
                        isCheck = true;
                        break;
                    }
                }
            }

            if (isCheck)
            {
                if (!AutoEtcItem[0])
                {
                    AutoEtcItem[0] = true;
                    AutoItemUse[0].SetActive(true);
                }
                else
                {
                    AutoEtcItem[0] = false;
                    AutoItemUse[0].SetActive(false);
                }
            }
        }
        else if (obj.name == "collect_icon")
        {
            for (int i = 0; i < UserData.EtcItem.Count; i++)
            {
                if (UserData.EtcItem[i].ID == 130001)
                {
                    if (UserData.EtcItem[i].Count > 0)
                    {
                        isCheck = true;
                        break;
                    }
                }
            }

            if (isCheck)
            {
                if (!AutoEtcItem[1])
                {
                    AutoEtcItem[1] = true;
                    AutoItemUse[1].SetActive(true);
                }
                else
                {
                    AutoEtcItem[1] = false;
                    AutoItemUse[1].SetActive(false);
                }
            }
        }
        else if (obj.name == "tool_icon")
        {
            for (int i = 0; i < UserData.EtcItem.Count; i++)
            {
                if (UserData.EtcItem[i].ID == 130002)
                {
                    if (UserData.EtcItem[i].Count > 0)
                    {
                        isCheck = true;
                        break;
                    }
                }
            }

            if (isCheck)
            {
                if (!AutoEtcItem[2])
                {
                    AutoEtcItem[2] = true;
                    AutoItemUse[2].SetActive(true);
                }
                else
                {
                    AutoEtcItem[2] = false;
                    AutoItemUse[2].SetActive(false);
                }
            }
        }
    }

    public void AutoItemSetInfo()
    {
        for (int i = 0; i < AutoCountLabel.Length; i++)
        {
            // Labels default to 0 with the item counter suffix, so items missing from EtcItem show
            // zero; for duplicate IDs the last entry wins.
            AutoCountLabel[i].text = "0개";
        }

        for (int i = 0; i < UserData.EtcItem.Count; i++)
        {
            UserData.SaveEtcItem temp = UserData.EtcItem[i];

            if (temp.ID == 130000)
            {
                AutoCountLabel[0].text = temp.Count + "개";
            }

            if (temp.ID == 130001)
            {
                AutoCountLabel[1].text = temp.Count + "개";
            }

            if (temp.ID == 130002)
            {
                AutoCountLabel[2].text = temp.Count + "개";
            }
        }
    }

    #region 아이템 사용 여부 체크
    /// <summary>
    /// Checks without spending: true when the matching item is owned, its toggle is on and, for BOX
    /// and IMPLEMENT, a non-default box or hand is equipped and the coins cover the cost of the one
    /// named in the preview object. COLLECTION needs only ownership and the toggle.
    /// </summary>
    public bool AtuEtcItemUseCheck(AUTO_ETC_ITEM item)
    {
        bool IsCheck = false;

        for (int i = 0; i < UserData.EtcItem.Count; i++)
        {
            UserData.SaveEtcItem temp = UserData.EtcItem[i];

            #region 상자 체크
            if (item == AUTO_ETC_ITEM.BOX) // 상자
            {
                if (temp.ID == 130000)
                {
                    if (temp.Count > 0)
                    {
                        if (UserData.Box.ID != 1000)
                        {
                            // The preview's object name must be a numeric ID here, as set by
                            // EquipBoxSet.
                            int ID = int.Parse(EquipBoxObj.name);

                            if (AutoEtcItem[0])
                            {
                                if (UserData.Coin >= DataReader.Instance.GetBoxData(ID).Cost)
                                {
                                    IsCheck = true;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region 핸드 체크
            else if (item == AUTO_ETC_ITEM.IMPLEMENT) // 핸드
            {
                if (temp.ID == 130001)
                {
                    if (temp.Count > 0)
                    {
                        if (UserData.Implement.ID != 2000)
                        {
                            int ID = int.Parse(EquipHandImg.gameObject.name);

                            if (AutoEtcItem[1])
                            {
                                if (UserData.Coin >= DataReader.Instance.GetImplementData(ID).Cost)
                                {
                                    IsCheck = true;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region 도감 체크
            else if (item == AUTO_ETC_ITEM.COLLECTION) // 도감
            {
                if (temp.ID == 130002)
                {
                    if (temp.Count > 0)
                    {
                        if (AutoEtcItem[2])
                        {
                            IsCheck = true;
                        }
                    }
                }
            }
            #endregion
        }

        return IsCheck;
    }
    #endregion

    #region 아이템 사용 정보 저장
    /// <summary>
    /// Spends one charge of the matching auto item, clamps it at 0 and turns its toggle and marker
    /// off when it runs out, then refreshes the count labels. Callers check AtuEtcItemUseCheck
    /// first, usually after the purchase it pays for.
    /// </summary>
    public void AutoEtcItemUse(AUTO_ETC_ITEM item)
    {
        for (int i = 0; i < UserData.EtcItem.Count; i++)
        {
            UserData.SaveEtcItem temp = UserData.EtcItem[i];

            if (item == AUTO_ETC_ITEM.BOX)
            {
                if (temp.ID == 130000)
                {
                    temp.Count -= 1;

                    if (temp.Count <= 0)
                    {
                        temp.Count = 0;

                        AutoEtcItem[0] = false;
                        AutoItemUse[0].SetActive(false);
                    }
                }
            }
            else if (item == AUTO_ETC_ITEM.IMPLEMENT)
            {
                if (temp.ID == 130001)
                {
                    temp.Count -= 1;

                    if (temp.Count <= 0)
                    {
                        temp.Count = 0;

                        AutoEtcItem[1] = false;
                        AutoItemUse[1].SetActive(false);
                    }
                }
            }
            else if (item == AUTO_ETC_ITEM.COLLECTION)
            {
                if (temp.ID == 130002)
                {
                    temp.Count -= 1;

                    if (temp.Count <= 0)
                    {
                        temp.Count = 0;

                        AutoEtcItem[2] = false;
                        AutoItemUse[2].SetActive(false);
                    }
                }
            }
        }

        AutoItemSetInfo();
    }
    #endregion
}
