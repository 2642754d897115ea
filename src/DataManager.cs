/*
 * Saves the player's game state to PlayerPrefs and restores it at startup, with all live values
 * held in the static UserData class. Most sections are written with BinaryFormatter, either as a
 * Hashtable of named values or as a whole list, then stored as Base64 text in one pref; a few
 * counters and strings are stored as plain text. Every Save/Load pair takes a suffix appended to
 * its pref key, and each call shown passes string.Empty. Start picks first-run defaults or
 * AllLoad, then AllSave runs on pause and quit. The cloud methods move the same state through
 * GPSManager as one serialized blob.
 */
using UnityEngine;
using System.Collections;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using System.Collections.Generic;

/// <summary>
/// Scene component reached through Instance. Nearly every member is static and reads or writes
/// UserData directly. UserPromoteBoxIndex is the exception: it also writes
/// Instance.PromoteBoxIndex, so a DataManager must be in the scene when it runs.
/// </summary>
public class DataManager : MonoBehaviour {

    /// <summary>
    /// Cached scene instance, filled on first access to Instance.
    /// </summary>
    private static DataManager _Instance;
    /// <summary>
    /// Set true by LoadOwnLoadBoxCount when no coin pref exists, which is how Start tells a fresh
    /// install from a saved game. It is static, so it is shared across scene reloads.
    /// </summary>
    private static bool isFirst = false;


    public static DataManager Instance
    {
        get
        {
            // Unity's overloaded bool test on Object treats a destroyed component as missing, so
            // the scene search runs again after the cached one is destroyed. FindObjectOfType
            // returns null when no DataManager exists.
            if (!_Instance)
            {
                _Instance = FindObjectOfType(typeof(DataManager)) as DataManager;
            }

            return _Instance;
        }
    }


    #region - 유저 데이터 변수 -
    /// <summary>
    /// Mirror fields copied from UserData in Start and SetData. List fields hold the same list
    /// objects UserData held at copy time. Edits to those lists show here, but when a load method
    /// assigns UserData a new list, the mirror keeps the old one until SetData or Start copies
    /// again.
    /// </summary>
    public bool GPSJoin = false;
    public int UserBoxCoin = 0;
    public int UserCumulativeBoxCoin = 0;
    public int UserJewel = 0;
    public int UserAutoLevel;
    public int UserBoxID = 0;
    public int UserBoxCount = 0;
    public int UserKitID = 0;
    public int UserKitCount = 0;
    public int EquipKitID = 0;
    public int EquipKitCount = 0;
    public List<UserData.SaveItemData> UserItemList;
    public List<UserData.SaveBoxLevel> UserBoxLevel;
    public List<UserData.SavePromoteItem> UserPromoteItem;
    public int PromoteBoxIndex = 0;
    public UserData.SaveAttendance UserAttendance;
    public List<UserData.SaveJob> UserJob;
    public List<MissionData> UserMission;
    public List<UserData.SaveBoxInfo> UserBoxInfo;
    public List<UserData.SaveImplementInfo> UserImplementInfo;
    public List<UserData.SaveEventBG> EventBG;
    public List<CouponData> UseCoupon;
    public List<UserData.SaveEtcItem> EtcItem;
    public List<ShopData> BuyPackageItem;
    public List<UserData.SaveTime> time;
    public List<UserData.SaveMySpaceData> UserMySpace;

    public string Tutorial = string.Empty;
    public string BgSelectIndex = string.Empty;

    /// <summary>
    /// These two are static, unlike the other mirrors, so they are readable without Instance; Start
    /// and SetData refresh them.
    /// </summary>
    public static List<UserData.AdListInfoData> AdListInfo;    
    public static string Advertising = string.Empty;
    #endregion

	// Use this for initialization
	void Start () {
		// The coin load must come before the isFirst branch, because it is what raises isFirst
		// when no save exists. The cumulative-coin load falls back to the coin value just loaded.
		GPSManager.Instance.Init();
		LoadOwnLoadBoxCount(string.Empty);
        LoadCumulativeBoxCount(string.Empty);


        if (isFirst)
        {
            // Cleared here, so the later !isFirst test also runs InitTimeListCheck on a first
            // launch. With every cooldown at 0 and the login time set to now below, that check
            // skips every slot.
            isFirst = false;

            // 기본 설정
            UserData.Coin = 0;
            UserData.CumulativeCoin = 0;
            UserData.Jewel = 0;
            SaveOwnBoxCount(string.Empty);
            SaveCumulativeBoxCount(string.Empty);
            SaveJewelCount(string.Empty);
            // 오토 레벨 기본 설정
            UserData.AutoLevel = 1;
            SaveAutoLevelData(string.Empty);
            // 메인 박스 기본 설정
            UserData.Box.ID = 1000;
            // The starting box takes its touch count from the first box table row, so DataReader
            // must have loaded BoxDataList before Start runs; the First* calls below read its
            // other tables the same way.
            UserData.Box.TouchCount = DataReader.Instance.BoxDataList[0].TouchCount;
            SaveUsingBoxData(string.Empty);
            // 박스 키트 기본 설정
            UserData.Implement.ID = 2000;
            UserData.Implement.UseCount = 0;
            SaveUsingKitData(string.Empty);
            // 박스 장착 키트 기본 설정
            UserData.EquipImplement.ID = 0;
            UserData.EquipImplement.UseCount = 0;
            SaveEquipKitData(string.Empty);
            // SoundKey
            UserData.SoundKey = 1;
            SaveSoundKey(string.Empty);
            // EffectKey
            UserData.EffectKey = 1;
            SaveEffectKey(string.Empty);
            // PushKey
            UserData.PushKey = 1;
            SavePushKey(string.Empty);
            //방 기본 설정
            UserData.CreateRoom(0);
            SaveItemData(string.Empty);
            SaveRoomData(string.Empty);

            UserData.OpenBoxCount = 0;


            //리뷰
            UserData.isReview = false;
            SaveReview(string.Empty);

            //시간 초기화
            InitTimeList();
            SaveBuffTime(string.Empty);
            SaveResultTime(string.Empty);
            UserData.GCool.GBuffCool = 0;
            UserData.GCool.GResultCool = 0;
            SaveGTime(string.Empty);

            // Offline time is measured from this stamp on the next launch.
            UserData.UserLogInTime = System.DateTime.Now;
            SaveLogInTime(string.Empty);

            //레벨 초기화
            FirstSetBoxLavel();

            //프로모션 박스 초기화
            UserData.PromoteBoxIndex = 0;
            SavePromoteBoxIndex(string.Empty);

            // 직업 기본 설정
            FirstJobSave();

            // 미션 기본 설정
            FirstMissionSave();

            // 박스 정보 기본 설정
            FirstBoxInfoSave();

            // 도감 기본 설정
            FirstImplementInfoSave();

            // 내 방 정보 기본 설정
            FirstMySpace();
        }
        else
        {
            // Loads every section; a section with no pref either keeps its in-memory value or
            // builds and saves defaults, depending on its load method.
            AllLoad(string.Empty);

            // A kit still equipped from the last session becomes the using kit and the equip slot
            // is cleared, and both are saved at once. Example: EquipImplement (ID 2005, count 3)
            // becomes Implement (2005, 3), and EquipImplement becomes (0, 0).
            if (UserData.EquipImplement.ID != 0)
            {
                UserData.Implement.ID = UserData.EquipImplement.ID;
                UserData.Implement.UseCount = UserData.EquipImplement.UseCount;
                SaveUsingKitData(string.Empty);
                UserData.EquipImplement.ID = 0;
                UserData.EquipImplement.UseCount = 0;
                SaveEquipKitData(string.Empty);
            }
        }

        SoundManager.SetAudioClip();
        SoundManager.SetSoundSource(SoundManager.SoundType.BGM, false, false);


        if (!isFirst)
        {
            // Rebuilds cooldowns from the time spent offline; it needs the two twelve-slot lists
            // and the login time loaded above.
            InitTimeListCheck();
        }


        // The open-box count is reset on every launch and is not read from a pref.
        UserData.OpenBoxCount = 0;


        // Same copy as SetData, plus UserItemList.
        UserBoxCoin = UserData.Coin;
        UserCumulativeBoxCoin = UserData.CumulativeCoin;
        UserJewel = UserData.Jewel;
        UserAutoLevel = UserData.AutoLevel;
        UserBoxID = UserData.Box.ID;
        UserBoxCount = UserData.Box.TouchCount;
        UserKitID = UserData.Implement.ID;
        UserKitCount = UserData.Implement.UseCount;
        EquipKitID = UserData.EquipImplement.ID;
        EquipKitCount = UserData.EquipImplement.UseCount;
        Tutorial = UserData.Tutorial;
        BgSelectIndex = UserData.BGSelectIndex;
        UserItemList = UserData.ItemList;
        UserBoxLevel = UserData.bLevel;
        PromoteBoxIndex = UserData.PromoteBoxIndex;
        UserPromoteItem = UserData.PromoteItemList;
        UserAttendance = UserData.Attendance;
        UserJob = UserData.Job;
        UserMission = UserData.Mission;
        UserBoxInfo = UserData.bInfoList;
        UserImplementInfo = UserData.iInfoList;
        EventBG = UserData.EventBG;
        UseCoupon = UserData.UseCouponList;
        EtcItem = UserData.EtcItem;
        BuyPackageItem = UserData.BuyPackageList;
        time = UserData.ResultTimeList;
        UserMySpace = UserData.MySpaceList;

        Advertising = UserData.Advertising;
        AdListInfo = UserData.AdListInfo;

        // Each leaderboard is posted only when its value is past its start: coins above 0, auto
        // level above the default 1, a non-empty implement info list, and at least one opened box.
        if (UserData.CumulativeCoin > 0)
        {
            GPSManager.Instance.SetLeaderBoard(GPSManager.BOARDTYPE.TOTAL_COIN);
        }

        if (UserData.AutoLevel > 1)
        {
            GPSManager.Instance.SetLeaderBoard(GPSManager.BOARDTYPE.MYHAND_LEVEL);
        }

        if (UserData.iInfoList.Count > 0)
        {
            GPSManager.Instance.SetLeaderBoard(GPSManager.BOARDTYPE.TOTAL_IMPLEMENT);
        }

        if (GPSManager.Instance.UserBoxOpenCount() > 0)
        {
            GPSManager.Instance.SetLeaderBoard(GPSManager.BOARDTYPE.TOTAL_OPENBOX);
        }
	}

    public void ClientDataInit()
    {
        // Deletes every PlayerPrefs key of the application, not just the ones written here.
        // UserData in memory is left as it is.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Re-copies UserData into the mirror fields, so a list UserData has replaced is picked up.
    /// UserItemList is left out; SetItem refreshes it.
    /// </summary>
    public void SetData()
    {
        UserBoxCoin = UserData.Coin;
        UserCumulativeBoxCoin = UserData.CumulativeCoin;
        UserJewel = UserData.Jewel;
        UserAutoLevel = UserData.AutoLevel;
        UserBoxID = UserData.Box.ID;
        UserBoxCount = UserData.Box.TouchCount;
        UserKitID = UserData.Implement.ID;
        UserKitCount = UserData.Implement.UseCount;
        EquipKitID = UserData.EquipImplement.ID;
        EquipKitCount = UserData.EquipImplement.UseCount;
        Tutorial = UserData.Tutorial;
        BgSelectIndex = UserData.BGSelectIndex;
        UserBoxLevel = UserData.bLevel;
        PromoteBoxIndex = UserData.PromoteBoxIndex;
        UserPromoteItem = UserData.PromoteItemList;
        UserAttendance = UserData.Attendance;
        UserJob = UserData.Job;
        UserMission = UserData.Mission;
        UserBoxInfo = UserData.bInfoList;
        UserImplementInfo = UserData.iInfoList;
        EventBG = UserData.EventBG;
        UseCoupon = UserData.UseCouponList;
        EtcItem = UserData.EtcItem;
        BuyPackageItem = UserData.BuyPackageList;
        time = UserData.ResultTimeList;
        UserMySpace = UserData.MySpaceList;

        Advertising = UserData.Advertising;
        AdListInfo = UserData.AdListInfo;
    }

    public void SetItem()
    {
        UserItemList = UserData.ItemList;
    }
    #region - save - load -  
    /// <summary>
    /// Appends twelve slots to both BuffTimeList and ResultTimeList, each with ClickTime at
    /// DateTime.MinValue and ClickCool 0, which InitTimeListCheck treats as idle. The lists are not
    /// cleared first, so calling this on filled lists makes them longer than twelve.
    /// </summary>
    public static void InitTimeList()
    {

        UserData.SaveTime t = new UserData.SaveTime();
        for (int i = 0; i < 12; i++ )
        {
            t = new UserData.SaveTime();
            t.ClickTime = System.DateTime.MinValue;
            t.ClickCool = 0;
            UserData.BuffTimeList.Add(t);
            UserData.ResultTimeList.Add(new UserData.SaveTime { ClickTime = System.DateTime.MinValue });
        }
    }

    /// <summary>
    /// Carries cooldowns across the time the app was closed. ClickCool holds seconds already spent.
    /// Adding the offline seconds and comparing the total with the limit shows whether a cooldown
    /// ran out while closed. Cooldowns still running are advanced and handed back to CFTimeSc.
    /// </summary>
    public void InitTimeListCheck()
    {
        System.DateTime nowTime = System.DateTime.Now;
        System.DateTime inTime = UserData.UserLogInTime;
        System.TimeSpan loginCoolCheck = nowTime - inTime;
        // Whole seconds since the stored login time, summed from the TimeSpan parts, so
        // milliseconds are dropped. Example: 1 day 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 =
        // 93784. A clock set backwards gives a negative value, which falls into the else branch.
        float initCoolDate = (loginCoolCheck.Days * 24f * 60f * 60f) + (loginCoolCheck.Hours * 60 * 60) + (loginCoolCheck.Minutes * 60) + (loginCoolCheck.Seconds);
        float leftTime = 0;

        // After two hours or more offline, every twelve-slot cooldown has passed its 7200 s limit,
        // so all are reset. Both global cooldowns are zeroed as well, whatever GameManager.CfTime
        // is.
        if (7200 <= initCoolDate)
        {
            for (int i = 0; i < 12; i++)
            {
                UserData.BuffTimeList[i].ClickTime = System.DateTime.MinValue;
                UserData.BuffTimeList[i].ClickCool = 0;
                UserData.ResultTimeList[i].ClickTime = System.DateTime.MinValue;
                UserData.ResultTimeList[i].ClickCool = 0;
            }

            UserData.GCool.GBuffCool = 0;
            UserData.GCool.GResultCool = 0;
        }
        else
        {
            for (int i = 0; i < 12; i++)
            {
                // A ClickCool of 0 marks an idle slot and is skipped.
                if (UserData.BuffTimeList[i].ClickCool != 0)
                {
                    // Example: ClickCool 5000 with 1800 s offline gives 7200 - 6800 = 400, so the
                    // slot keeps running with ClickCool 6800. With 3000 s offline the result is
                    // -800, and the slot is reset.
                    leftTime = 7200 - (UserData.BuffTimeList[i].ClickCool + initCoolDate);

                    if (leftTime <= 0)
                    {
                        UserData.BuffTimeList[i].ClickTime = System.DateTime.MinValue;
                        UserData.BuffTimeList[i].ClickCool = 0;
                    }
                    else
                    {
                        UserData.BuffTimeList[i].ClickCool += initCoolDate;
                        // CFTimeSc must already exist in the scene; it gets the slot index after
                        // ClickCool has been advanced.
                        CFTimeSc.Instance.StartCoolTime(TimeType.GetBuff, i);
                    }
                }
            }

            for (int i = 0; i < 12; i++)
            {
                if (UserData.ResultTimeList[i].ClickCool != 0)
                {
                    // Same rule as the buff slots, applied to the result slots, with the same 7200
                    // s limit.
                    leftTime = 7200 - (UserData.ResultTimeList[i].ClickCool + initCoolDate);

                    if (leftTime <= 0)
                    {
                        UserData.ResultTimeList[i].ClickTime = System.DateTime.MinValue;
                        UserData.ResultTimeList[i].ClickCool = 0;
                    }
                    else
                    {
                        UserData.ResultTimeList[i].ClickCool += initCoolDate;
                        CFTimeSc.Instance.StartCoolTime(TimeType.GetResult, i);
                    }
                }
            }

            if (UserData.GCool.GBuffCool != 0)
            {
                // The global cooldowns use GameManager.CfTime as their limit instead of 7200.
                // StartTime is called with true for the buff cooldown and with false for the
                // result cooldown.
                leftTime = GameManager.CfTime - (UserData.GCool.GBuffCool + initCoolDate);

                if (leftTime <= 0)
                {
                    UserData.GCool.GBuffCool = 0;
                }
                else
                {
                    UserData.GCool.GBuffCool += initCoolDate;
                    CFTimeSc.Instance.StartTime(true);
                }
            }

            if (UserData.GCool.GResultCool != 0)
            {
                leftTime = GameManager.CfTime - (UserData.GCool.GResultCool + initCoolDate);

                if (leftTime <= 0)
                {
                    UserData.GCool.GResultCool = 0;
                }
                else
                {
                    UserData.GCool.GResultCool += initCoolDate;
                    CFTimeSc.Instance.StartTime(false);
                }
            }
        }
    }

    /// <summary>
    /// Shared pattern of the Hashtable savers: named values go into a Hashtable, BinaryFormatter
    /// writes it to a MemoryStream, and the Base64 text is stored in one pref. GetBuffer returns
    /// the stream's whole internal array, which can be longer than the bytes written.
    /// </summary>
    public static void SaveOwnBoxCount(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("Coin", UserData.Coin);
        

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("OwnBoxCount" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadOwnLoadBoxCount(string sub)
    {
        // An absent or empty pref means no save exists. isFirst is raised for Start, and no
        // default is written here.
        string data = PlayerPrefs.GetString("OwnBoxCount" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            // Entries are matched by key name, so unknown keys are ignored and a missing key
            // leaves Coin unchanged. The (int) unboxing throws InvalidCastException if the stored
            // value is not a boxed int.
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "Coin")
                {
                    UserData.Coin = (int)de.Value;
                }
            }
        }
        else
        {
            isFirst = true;
        }
    }

    public static void SaveCumulativeBoxCount(string sub)
    {
        // Stored as plain decimal text rather than a serialized table; LoadCumulativeBoxCount
        // parses it back.
        PlayerPrefs.SetString("CumulativeCoin" + sub, UserData.CumulativeCoin.ToString());
    }

    public static void LoadCumulativeBoxCount(string sub)
    {
        string data = PlayerPrefs.GetString("CumulativeCoin" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            // int.Parse throws FormatException if the pref holds anything but an integer.
            UserData.CumulativeCoin = int.Parse(data);
        }
        else
        {
            // With no pref, cumulative coins start at the current Coin, so the coin load has to
            // run first; Start and AllLoad both call it before this. The value is saved at once,
            // so this fallback runs only once.
            UserData.CumulativeCoin = UserData.Coin;
            DataManager.SaveCumulativeBoxCount(string.Empty);
        }
    }

    public static void SaveJewelCount(string sub)
    {
        PlayerPrefs.SetString("Jewel" + sub, UserData.Jewel.ToString());
    }

    public static void LoadJewelCount(string sub)
    {
        string data = PlayerPrefs.GetString("Jewel" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            UserData.Jewel = int.Parse(data);
        }
        else
        {
            // Missing jewel pref means 0 jewels, and that is written straight away.
            UserData.Jewel = 0;
            DataManager.SaveJewelCount(string.Empty);
        }
    }

    public static void SaveAutoLevelData(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("AutoLevel", UserData.AutoLevel);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("AutoLevelData" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// There is no fallback: with no pref, UserData.AutoLevel keeps its current value.
    /// </summary>
    public static void LoadAutoLevelData(string sub)
    {
        string data = PlayerPrefs.GetString("AutoLevelData" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "AutoLevel")
                {
                    UserData.AutoLevel = (int)de.Value;
                }
            }
        }
    }

    /// <summary>
    /// Computes an auto-touch stat for a level from the first row of AutoDataList. Type 0 scales
    /// TouchCount, 1 raises TouchTime, 2 lowers TouchSpeed, and 3 prices the upgrade. Any other
    /// type returns 0.
    /// </summary>
    public static float AutoInfo(int type, int level)
    {
        float data = 0.0f;
        AutoData tempData = DataReader.Instance.AutoDataList[0];

        switch (type)
        {
            case 0:
                // Example at level 5: the count is five times the base, the time is base + 0.8,
                // and the speed is base - 0.012.
                data = tempData.TouchCount * level;
                break;
            case 1:
                data = tempData.TouchTime + ((level - 1) * 0.2f);
                break;
            case 2:
                data = tempData.TouchSpeed - ((level - 1) * 0.003f);
                // Speed is never below 0.1. With a base of 0.5, level 134 gives 0.101 and level
                // 135 gives 0.098, which is raised to 0.1.
                if (data < 0.1f)
                {
                    data = 0.1f;
                }
                break;
            case 3:
                // po is floor(level / 10 + 1), computed in floats. Level 5 gives 1, so the cost is
                // UpgradeCost*5. Level 10 gives 2, so the cost is UpgradeCost*20. Level 25 gives
                // 3, so the cost is UpgradeCost*75.
                float po = level / 10f + 1f;
                po = (float)System.Math.Floor(po);
                data = tempData.UpgradeCost * (po * level);
                break;
        }
        return data;
    }

    public static void SaveUsingBoxData(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("BoxID", UserData.Box.ID);
        table.Add("TouchCount", UserData.Box.TouchCount);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("UsingBoxData" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Box ID and touch count are read back independently; with no pref, both keep their current
    /// values.
    /// </summary>
    public static void LoadUsingBoxData(string sub)
    {
        string data = PlayerPrefs.GetString("UsingBoxData" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "BoxID")
                {
                    UserData.Box.ID = (int)de.Value;
                }
                else if (de.Key.ToString() == "TouchCount")
                {
                    UserData.Box.TouchCount = (int)de.Value;
                }
            }
        }
    }

    public static void SaveUsingKitData(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("KitID", UserData.Implement.ID);
        table.Add("UseCount", UserData.Implement.UseCount);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("UsingKitData" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// The using kit has no fallback; a missing pref leaves Implement as it is.
    /// </summary>
    public static void LoadUsingKitData(string sub)
    {
        string data = PlayerPrefs.GetString("UsingKitData" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "KitID")
                {
                    UserData.Implement.ID = (int)de.Value;
                }
                else if (de.Key.ToString() == "UseCount")
                {
                    UserData.Implement.UseCount = (int)de.Value;
                }
            }
        }
    }

    /// <summary>
    /// An equip ID of 0 is stored for "nothing equipped", which Start's load branch checks.
    /// </summary>
    public static void SaveEquipKitData(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("EquipID", UserData.EquipImplement.ID);
        table.Add("EquipCount", UserData.EquipImplement.UseCount);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("EquipKitData" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadEquipKitData(string sub)
    {
        string data = PlayerPrefs.GetString("EquipKitData" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "EquipID")
                {
                    UserData.EquipImplement.ID = (int)de.Value;
                }
                else if (de.Key.ToString() == "EquipCount")
                {
                    UserData.EquipImplement.UseCount = (int)de.Value;
                }
            }
        }
    }

    public static void SaveItemData(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        // The whole list is serialized, so its element type must be marked serializable or
        // Serialize throws SerializationException; the same holds for every list saver below.
        bw.Serialize(ms, UserData.ItemList);
        PlayerPrefs.SetString("ItemData" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Rebuilds the inventory from the saved list. Each entry with a non-zero Count goes through
    /// UserData.SetItem, and ItemDic is replaced by a new dictionary keyed by item ID.
    /// </summary>
    public static void LoadItemData(string sub)
    {
        string data = PlayerPrefs.GetString("ItemData" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveItemData> loadData = (List<UserData.SaveItemData>)br.Deserialize(ms);
            UserData.ItemDic = new Dictionary<int, UserData.SaveItemData>();
            for (int i = 0; i < loadData.Count; i++)
            {
                UserData.SaveItemData item = loadData[i];
                if (item.Count != 0)
                {
                    UserData.SetItem(item.ID, item.Count);
                }
                // Only the first ItemDataList.Count saved entries are added to ItemDic. Example:
                // 12 saved entries and a table of 10 index entries 0 to 9. A repeated ID among
                // those throws ArgumentException from Dictionary.Add.
                if (i < DataReader.Instance.ItemDataList.Count)
                {
                    UserData.ItemDic.Add(item.ID, item);
                }
            }
        }
    }

    public static void SaveRoomData(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.RoomList);
        PlayerPrefs.SetString("RoomData" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Copies the saved fields into the existing RoomList slot at the same index and keeps the slot
    /// objects. RoomList needs at least as many entries as the save, or indexing throws.
    /// </summary>
    public static void LoadRoomData(string sub)
    {
        string data = PlayerPrefs.GetString("RoomData" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveRoomData> loadData = (List<UserData.SaveRoomData>)br.Deserialize(ms);
            for (int i = 0; i < loadData.Count; i++)
            {
                UserData.SaveRoomData room = loadData[i];
                UserData.RoomList[i].ID = room.ID;
                UserData.RoomList[i].Own = room.Own;
                UserData.RoomList[i].Items = room.Items;
                UserData.RoomList[i].RoomBG = room.RoomBG;
            }
        }
    }

    public static void SaveSoundKey(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("SoundKey", UserData.SoundKey);
        
        bw.Serialize(ms, table);
        PlayerPrefs.SetString("UserSoundKey" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Sound and effect keys have no fallback; a missing pref leaves the current value.
    /// </summary>
    public static void LoadSoundKey(string sub)
    {
        string data = PlayerPrefs.GetString("UserSoundKey" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "SoundKey")
                {
                    UserData.SoundKey = (int)de.Value;
                }
            }
        }
    }

    public static void SaveEffectKey(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("EffectKey", UserData.EffectKey);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("UserEffectKey" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadEffectKey(string sub)
    {
        string data = PlayerPrefs.GetString("UserEffectKey" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "EffectKey")
                {
                    UserData.EffectKey = (int)de.Value;
                }
            }
        }
    }

    public static void SavePushKey(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("PushKey", UserData.PushKey);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("UserPushKey" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadPushKey(string sub)
    {
        string data = PlayerPrefs.GetString("UserPushKey" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "PushKey")
                {
                    UserData.PushKey = (int)de.Value;
                }
            }
        }
        else
        {
            // A missing pref turns push notifications on (1) and saves that. OnApplicationQuit
            // schedules the job alarm only when PushKey is 1.
            UserData.PushKey = 1;
            DataManager.SavePushKey(string.Empty);
        }
    }

    public static void SaveReview(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("Review", UserData.isReview);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("UserReview" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadReview(string sub)
    {
        string data = PlayerPrefs.GetString("UserReview" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "Review")
                {
                    // Unboxed as bool, matching the bool SaveReview stores; a missing pref leaves
                    // isReview unchanged.
                    UserData.isReview = (bool)de.Value;
                }
            }
        }
    }

    public static void SaveBuffTime(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.BuffTimeList);

        PlayerPrefs.SetString("BuffTime" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Each saved slot is appended to BuffTimeList without clearing it first, so the list should be
    /// empty before loading. Twelve saved slots give the twelve indexes InitTimeListCheck reads.
    /// </summary>
    public static void LoadBuffTime(string sub)
    {
        string data = PlayerPrefs.GetString("BuffTime" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveTime> loadData = (List<UserData.SaveTime>)br.Deserialize(ms);
            for (int i = 0; i < loadData.Count; i++)
            {
                UserData.SaveTime value = loadData[i];
                value.ClickTime = loadData[i].ClickTime;
                value.ClickCool = loadData[i].ClickCool;
                UserData.BuffTimeList.Add(value);
            }
        }
        else
        {
            // With no buff save, InitTimeList gives both lists twelve fresh slots, and both are
            // saved so later launches find them.
            InitTimeList();

            SaveBuffTime(string.Empty);
            SaveResultTime(string.Empty);
        }
    }

    public static void SaveResultTime(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.ResultTimeList);
        PlayerPrefs.SetString("ResultTime" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Appends like LoadBuffTime and has no fallback of its own.
    /// </summary>
    public static void LoadResultTime(string sub)
    {
        string data = PlayerPrefs.GetString("ResultTime" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveTime> loadData = (List<UserData.SaveTime>)br.Deserialize(ms);
            for (int i = 0; i < loadData.Count; i++)
            {
                UserData.SaveTime value = loadData[i];
                value.ClickTime = loadData[i].ClickTime;
                value.ClickCool = loadData[i].ClickCool;
                UserData.ResultTimeList.Add(value);
            }
        }
    }

    /// <summary>
    /// The global cooldowns are stored as elapsed seconds under two keys.
    /// </summary>
    public static void SaveGTime(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("GBuffTime", UserData.GCool.GBuffCool);
        table.Add("GResultTime", UserData.GCool.GResultCool);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("GTime" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadGTime(string sub)
    {
        string data = PlayerPrefs.GetString("GTime" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);

            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "GBuffTime")
                {
                    // The (float) unboxing requires the saved values to be boxed floats; a
                    // different numeric type throws InvalidCastException.
                    UserData.GCool.GBuffCool = (float)de.Value;
                }
                else if (de.Key.ToString() == "GResultTime")
                {
                    UserData.GCool.GResultCool = (float)de.Value;
                }
            }
        }
        else
        {
            // With no save, both global cooldowns start idle at 0, and that is written at once.
            UserData.GCool.GBuffCool = 0;
            UserData.GCool.GResultCool = 0;
            SaveGTime(string.Empty);
        }

    }

    /// <summary>
    /// AllSave sets UserLogInTime to now just before this, so the stored value marks the last save,
    /// which InitTimeListCheck measures offline time from.
    /// </summary>
    public static void SaveLogInTime(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("LogInTime", UserData.UserLogInTime);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("UserLogInTime" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadLogInTime(string sub)
    {
        string data = PlayerPrefs.GetString("UserLogInTime" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);
            foreach (DictionaryEntry de in table)
            {
                if (de.Key.ToString() == "LogInTime")
                {
                    UserData.UserLogInTime = (System.DateTime)de.Value;
                }
            }
        }
        else
        {
            // With no saved time, offline time on the next launch counts from this moment.
            UserData.UserLogInTime = System.DateTime.Now;
            SaveLogInTime(string.Empty);
        }
    }

    public static void SaveBoxLavel(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.bLevel);

        PlayerPrefs.SetString("BoxLavel" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Replaces UserData.bLevel with the saved list. Any entry whose piSlot list is empty then gets
    /// four new PromoteItemSlot objects, the same count FirstSetBoxLavel and PromoteBoxBuy create.
    /// </summary>
    public static void LoadBoxLavel(string sub)
    {
        string data = PlayerPrefs.GetString("BoxLavel" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveBoxLevel> loadData = (List<UserData.SaveBoxLevel>)br.Deserialize(ms);
            UserData.bLevel = loadData;

            for (int i = 0; i < UserData.bLevel.Count; i++)
            {
                if (UserData.bLevel[i].piSlot.Count <= 0)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        UserData.PromoteItemSlot slot = new UserData.PromoteItemSlot();
                        UserData.bLevel[i].piSlot.Add(slot);
                    }
                }
            }
        }
        else
        {
            FirstSetBoxLavel();
        }
    }

    public static void SavePromoteItem(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.PromoteItemList);
        PlayerPrefs.SetString("PromoteItem" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadPromoteItem(string sub)
    {
        string data = PlayerPrefs.GetString("PromoteItem" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SavePromoteItem> loadData = (List<UserData.SavePromoteItem>)br.Deserialize(ms);
            UserData.PromoteItemList = loadData;



            // Counts each of the IDs 7008, 7009, 7010 and 7011 as it appears. Only the second
            // occurrence of each gets the replacement ID on that line; the first and any third or
            // later keep their ID. Example: [7008, 7009, 7008, 7008] becomes [7008, 7009, 70012,
            // 7008].
            int count7008 = 0;
            int count7009 = 0;
            int count7010 = 0;
            int count7011 = 0;
                for (int i = 0; i < UserData.PromoteItemList.Count; i++)
                {
                    if (UserData.PromoteItemList[i].ID == 7008)
                    {
                        count7008++;
                        if (count7008 == 2)
                        {
                            UserData.PromoteItemList[i].ID = 70012;
                        }
                    }

                    if (UserData.PromoteItemList[i].ID == 7009)
                    {
                        count7009++;
                        if (count7009 == 2)
                        {
                            UserData.PromoteItemList[i].ID = 70013;
                        }
                    }

                    if (UserData.PromoteItemList[i].ID == 7010)
                    {
                        count7010++;
                        if (count7010 == 2)
                        {
                            UserData.PromoteItemList[i].ID = 70014;
                        }
                    }

                    if (UserData.PromoteItemList[i].ID == 7011)
                    {
                        count7011++;
                        if (count7011 == 2)
                        {
                            UserData.PromoteItemList[i].ID = 70015;
                        }
                    }
                }
        }
    }

    /// <summary>
    /// The date parts come from TimeSc, and DayNum is the position in the seven-day attendance
    /// cycle.
    /// </summary>
    public static void SaveAttendanceDay(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        Hashtable table = new Hashtable();
        table.Add("Year", UserData.Attendance.Year);
        table.Add("Month", UserData.Attendance.Month);
        table.Add("Day", UserData.Attendance.Day);
        table.Add("DayNum", UserData.Attendance.DayNum);

        bw.Serialize(ms, table);
        PlayerPrefs.SetString("AttendanceDay" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadAttendanceDay(string sub)
    {
        string data = PlayerPrefs.GetString("AttendanceDay" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            Hashtable table = new Hashtable();
            table = (Hashtable)br.Deserialize(ms);

            foreach (DictionaryEntry de in table)
            {
                // Year, Month and Day are read back with ToString, so they come back as strings
                // whatever was boxed; DayNum is unboxed as int.
                if (de.Key.ToString() == "Year")
                {
                    UserData.Attendance.Year = de.Value.ToString();
                }

                if (de.Key.ToString() == "Month")
                {
                    UserData.Attendance.Month = de.Value.ToString();
                }

                if (de.Key.ToString() == "Day")
                {
                    UserData.Attendance.Day = de.Value.ToString();
                }

                if (de.Key.ToString() == "DayNum")
                {
                    UserData.Attendance.DayNum = (int)de.Value;
                }
            }
        }
    }

    /// <summary>
    /// Stamps today's TimeSc date with DayNum 0. On the same date, AttendanceCheckSave then returns
    /// false and leaves 0. On any later date it moves DayNum to 1.
    /// </summary>
    public static void FirstAttendanceSave()
    {
        UserData.Attendance.Year = TimeSc.Instance.Year;
        UserData.Attendance.Month = TimeSc.Instance.Month;
        UserData.Attendance.Day = TimeSc.Instance.Day;
        UserData.Attendance.DayNum = 0;

        SaveAttendanceDay(string.Empty);
    }

    public static void SaveJob(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.Job);

        PlayerPrefs.SetString("Job" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Rebuilds UserData.Job from the save. Timing and reward fields (dTime, MaxLevel, GetBox,
    /// GetMaxBox, LevelUpBox, bank price) are overwritten from the current JobData row with the
    /// same ID, so table changes reach existing saves. Everything else, such as Level, Employ and
    /// JobStartTime, keeps its saved value.
    /// </summary>
    public static void LoadJob(string sub)
    {
        string data = PlayerPrefs.GetString("Job" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveJob> loadData = (List<UserData.SaveJob>)br.Deserialize(ms);
            UserData.Job = new List<UserData.SaveJob>();
            for (int i = 0; i < loadData.Count; i++)
            {
                UserData.SaveJob Job = loadData[i];

                JobData find = DataReader.Instance.GetJobData(Job.ID);

                Job.dTime = find.dTime;
                Job.MaxLevel = find.MaxLevel;
                Job.GetBox = find.GetBox;
                Job.GetMaxBox = find.GetMaxBox;
                Job.LevelUpBox = find.LevelUpBox;
                Job.BankBuyType = find.BankBuyType;
                Job.BankBuySum = find.BankBuySum;
                
                UserData.Job.Add(Job);
            }
        }
        else
        {
            FirstJobSave();
        }
    }

    /// <summary>
    /// Appends one SaveJob per JobDataList row, in table order, with Employ and BankOpen false,
    /// then saves. UserData.Job is not cleared first.
    /// </summary>
    public static void FirstJobSave()
    {
        for (int i = 0; i < DataReader.Instance.JobDataList.Count; i++)
        {
            UserData.SaveJob job = new UserData.SaveJob();
            JobData temp = DataReader.Instance.JobDataList[i];

            job.ID = temp.ID;
            job.Class = temp.Class;
            job.Level = temp.Level;
            job.MaxLevel = temp.MaxLevel;
            job.NickName = temp.NickName;
            job.Image = temp.Image;
            job.dTime = temp.dTime;
            job.BoxID = temp.BoxID;
            job.GetBox = temp.GetBox;
            job.GetMaxBox = temp.GetMaxBox;
            job.LevelUpBox = temp.LevelUpBox;
            job.BuyType = temp.BuyType;
            job.BuySum = temp.BuySum;
            job.BankBuyType = temp.BankBuyType;
            job.BankBuySum = temp.BankBuySum;
            job.BankOpen = false;
            job.Explain = temp.Explain;
            job.Warning = temp.Warning;
            job.Employ = false;

            UserData.Job.Add(job);
        }
        SaveJob(string.Empty);
    }

    /// <summary>
    /// Returns false only when the stored Year, Month and Day all equal TimeSc's current ones. On
    /// any other date, DayNum goes up by one and wraps from 7 to 1, whether or not the dates are
    /// consecutive. Example: stored 3 becomes 4, 7 becomes 1, and 0 becomes 1.
    /// </summary>
    public static bool AttendanceCheckSave()
    {
        bool check = true;
        if (UserData.Attendance.Year == TimeSc.Instance.Year)
        {
            if (UserData.Attendance.Month == TimeSc.Instance.Month)
            {
                if (UserData.Attendance.Day != TimeSc.Instance.Day)
                {
                    if (UserData.Attendance.DayNum == 7)
                    {
                        UserData.Attendance.DayNum = 1;
                    }
                    else
                    {
                        UserData.Attendance.DayNum += 1;
                    }
                }
                else
                {
                    check = false;
                }
            }
            else
            {
                if (UserData.Attendance.DayNum == 7)
                {
                    UserData.Attendance.DayNum = 1;
                }
                else
                {
                    UserData.Attendance.DayNum += 1;
                }
            }
        }
        else
        {
            if (UserData.Attendance.DayNum == 7)
            {
                UserData.Attendance.DayNum = 1;
            }
            else
            {
                UserData.Attendance.DayNum += 1;
            }
        }

        // On a new date, the stamp is updated and saved, then MissionManager.OneDayMissionInit
        // runs, so daily missions reset at most once per calendar date.
        if (check)
        {
            UserData.Attendance.Year = TimeSc.Instance.Year;
            UserData.Attendance.Month = TimeSc.Instance.Month;
            UserData.Attendance.Day = TimeSc.Instance.Day;

            SaveAttendanceDay(string.Empty);
            MissionManager.OneDayMissionInit();
        }

        return check;
    }

    /// <summary>
    /// Adds one promote item built from its table row (ID, Type, Name) and saves the list. Repeated
    /// IDs are allowed.
    /// </summary>
    public static void GetPromoteItem(int ItemID)
    {
        PromoteItemData data = DataReader.Instance.GetPromoteItemData(ItemID);
        UserData.SavePromoteItem promoteItem = new UserData.SavePromoteItem();
        promoteItem.ID = data.ID;
        promoteItem.Type = data.Type;
        promoteItem.Name = data.Name;

        UserData.PromoteItemList.Add(promoteItem);

        SavePromoteItem(string.Empty);
    }

    /// <summary>
    /// Appends one level entry built from the first BoxLevelDataList row, with zero touches, the
    /// item not yet taken and four empty promote slots, then saves.
    /// </summary>
    public static void FirstSetBoxLavel()
    {
        UserData.SaveBoxLevel bLevel = new UserData.SaveBoxLevel();

        bLevel.BoxType = DataReader.Instance.BoxLevelDataList[0].BoxType;
        bLevel.BoxID = DataReader.Instance.BoxLevelDataList[0].BoxID;
        bLevel.BoxLevel = DataReader.Instance.BoxLevelDataList[0].BoxLevel;
        bLevel.TouchCount = 0;
        bLevel.GetItemState = false;
        for (int i = 0; i < 4; i++ )
        {
            UserData.PromoteItemSlot slot = new UserData.PromoteItemSlot();
            bLevel.piSlot.Add(slot);
        }

        UserData.bLevel.Add(bLevel );
        SaveBoxLavel(string.Empty);
    }

    /// <summary>
    /// Adds a level-1 entry only when no entry for BoxID exists; its BoxType comes from that box's
    /// level-1 row. The new box's type then sets PromoteBoxIndex. Nothing is written to prefs here;
    /// SaveBoxLavel and SavePromoteBoxIndex do that, and AllSave calls both.
    /// </summary>
    public static void PromoteBoxBuy(int BoxID)
    {
        bool isNew = true;
        for (int i = 0; i < UserData.bLevel.Count; i++)
        {
            if(UserData.bLevel[i].BoxID == BoxID)
            {
                isNew = false;
                break;
            }
        }

        if (isNew)
        {
            // 소지중 없는 박스
            UserData.SaveBoxLevel bLevel = new UserData.SaveBoxLevel();

            bLevel.BoxType = DataReader.Instance.GetBoxLevelData(1, BoxID).BoxType;
            bLevel.BoxID = BoxID;
            bLevel.BoxLevel = 1;
            bLevel.TouchCount = 0;
            bLevel.GetItemState = false;
            for (int i = 0; i < 4; i++)
            {
                UserData.PromoteItemSlot slot = new UserData.PromoteItemSlot();
                bLevel.piSlot.Add(slot);
            }

            UserData.bLevel.Add(bLevel);

            UserPromoteBoxIndex(bLevel.BoxType);
        }
    }

    /// <summary>
    /// Returns the index of the first bLevel entry with the given BoxType, or 0 when none matches,
    /// and stores it in both UserData and the instance mirror. Example: types [1, 3, 3] with
    /// BoxType 3 give 1, and BoxType 7 gives 0.
    /// </summary>
    public static int UserPromoteBoxIndex(int BoxType)
    {
        int index = 0;
        for (int i = 0; i < UserData.bLevel.Count; i++)
        {
            if (UserData.bLevel[i].BoxType == BoxType)
            {
                index = i;
                break;
            }
        }

        UserData.PromoteBoxIndex = Instance.PromoteBoxIndex = index;

        return index;
    }

    /// <summary>
    /// Only the level-1 entry of the box counts; a box with no such entry gives 0.
    /// </summary>
    public static int PromoteBoxTouchCount(int BoxID)
    {
        for (int i = 0; i < UserData.bLevel.Count; i++)
        {
            if(UserData.bLevel[i].BoxID == BoxID && UserData.bLevel[i].BoxLevel == 1)
            {
                return UserData.bLevel[i].TouchCount;
            }
        }

        return 0;
    }

    public static void SavePromoteBoxIndex(string sub)
    {
        PlayerPrefs.SetString("PromoteBoxIndex" + sub, UserData.PromoteBoxIndex.ToString());
    }

    public static void LoadPromoteBoxIndex(string sub)
    {
        string data = PlayerPrefs.GetString("PromoteBoxIndex" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            // Plain integer text, like the cumulative coins; int.Parse throws on anything else.
            UserData.PromoteBoxIndex = int.Parse(data);
        }
        else
        {
            UserData.PromoteBoxIndex = 0;
            DataManager.SavePromoteBoxIndex(string.Empty);
        }
    }

    /// <summary>
    /// Counts the boxes a hired job has made since JobStartTime: one batch of JobGetBoxValue for
    /// each whole dTime seconds, capped at JobGetMaxBox. A job that is not hired gives 0.
    /// </summary>
    public static int JobGetBox(UserData.SaveJob job)
    {
        
        int getBox = 0;
        if (job.Employ)
        {
            // JobStartTime is parsed with DateTime.Parse under the current culture, so it must be
            // in a format that culture accepts, or FormatException is thrown.
            System.TimeSpan checkTime = System.DateTime.Now - System.DateTime.Parse(job.JobStartTime);
            float time = (checkTime.Days * 24f * 60f * 60f) + (checkTime.Hours * 60 * 60) + (checkTime.Minutes * 60) + (checkTime.Seconds);

            // (int)time / dTime is integer division, so a partly finished interval counts for
            // nothing. Example: GetBox 10, Level 3, dTime 600 and 1900 s elapsed give 3 intervals
            // of 20 = 60, then the cap of GetMaxBox*3 applies.
            getBox = JobGetBoxValue(job) * ((int)time / job.dTime);
            int maxValue = JobGetMaxBox(job);
            if (getBox > maxValue)
            {
                getBox = maxValue;
            }
        }
        

        return getBox;
    }

    public static int JobGetBoxValue(UserData.SaveJob job)
    {
        // Each level above 1 adds half the base, truncated. GetBox 10 gives 10 at level 1, 15 at
        // level 2 and 20 at level 3. GetBox 5 at level 2 gives 5 + (int)2.5 = 7.
        int getBoxValue = job.GetBox + (int)(job.GetBox * ((job.Level - 1) / 2.0f));

        return getBoxValue;
    }

    public static int JobGetMaxBox(UserData.SaveJob job)
    {
        // The cap grows linearly: GetMaxBox 50 at level 3 gives 150.
        int maxValue = job.GetMaxBox * job.Level;
        return maxValue;
    }

    public static void SaveMission(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.Mission);

        PlayerPrefs.SetString("Mission" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Replaces UserData.Mission with the saved list, then reconciles only its first MissionData
    /// entry with the current mission tables.
    /// </summary>
    public static void LoadMission(string sub)
    {
        string data = PlayerPrefs.GetString("Mission" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<MissionData> loadData = (List<MissionData>)br.Deserialize(ms);
            UserData.Mission = loadData;

            // Saved one-day missions keep their progress but take Explain, DataID and reward
            // values from the table row at the same index. Each saved Indemnify list must be at
            // least as long as the matching table row's.
            for (int i = 0; i < DataReader.Instance.OneDayMissionDataList.Count; i++)
            {
                MissionData.ONE_DAY_MISSION csv = DataReader.Instance.OneDayMissionDataList[i];
                if (UserData.Mission.Count > 0 && UserData.Mission[0].OneDayMission.Count > i)
                {
                    UserData.Mission[0].OneDayMission[i].Explain = csv.Explain;
                    UserData.Mission[0].OneDayMission[i].DataID = csv.DataID;
                    for (int insert = 0; insert < csv.Indemnify.Count; insert++)
                    {
                        MissionData.INDEMNIFY csvInd = csv.Indemnify[insert];
                        UserData.Mission[0].OneDayMission[i].Indemnify[insert].ClearCount = csvInd.ClearCount;
                        UserData.Mission[0].OneDayMission[i].Indemnify[insert].Type = csvInd.Type;
                        UserData.Mission[0].OneDayMission[i].Indemnify[insert].GetNum = csvInd.GetNum;
                    }
                }
            }

            if (UserData.Mission.Count > 0)
            {
                // Table rows past the saved count are appended. Example: 5 saved missions and 7
                // table rows refresh indexes 0 to 4 and append rows 5 and 6.
                if (UserData.Mission[0].OneDayMission.Count < DataReader.Instance.OneDayMissionDataList.Count)
                {
                    for (int i = UserData.Mission[0].OneDayMission.Count; i < DataReader.Instance.OneDayMissionDataList.Count; i++)
                    {
                        UserData.Mission[0].OneDayMission.Add(DataReader.Instance.OneDayMissionDataList[i]);
                    }
                }
            }

            // Feat missions are reconciled the same way: refreshed by index, then new table rows
            // appended.
            for (int i = 0; i < DataReader.Instance.FeatMissionDataList.Count; i++)
            {
                MissionData.FEAT_MISSION csv = DataReader.Instance.FeatMissionDataList[i];

                if (UserData.Mission.Count > 0 && UserData.Mission[0].FeatMission.Count > i)
                {
                    UserData.Mission[0].FeatMission[i].Explain = csv.Explain;
                    UserData.Mission[0].FeatMission[i].DataID = csv.DataID;
                    for (int insert = 0; insert < csv.Indemnify.Count; insert++)
                    {
                        MissionData.INDEMNIFY csvInd = csv.Indemnify[insert];
                        UserData.Mission[0].FeatMission[i].Indemnify[insert].ClearCount = csvInd.ClearCount;
                        UserData.Mission[0].FeatMission[i].Indemnify[insert].Type = csvInd.Type;
                        UserData.Mission[0].FeatMission[i].Indemnify[insert].GetNum = csvInd.GetNum;
                    }
                }
            }

            if (UserData.Mission.Count > 0)
            {
                if (UserData.Mission[0].FeatMission.Count < DataReader.Instance.FeatMissionDataList.Count)
                {
                    for (int i = UserData.Mission[0].FeatMission.Count; i < DataReader.Instance.FeatMissionDataList.Count; i++)
                    {
                        UserData.Mission[0].FeatMission.Add(DataReader.Instance.FeatMissionDataList[i]);
                    }
                }
            }

        }
        else
        {
            FirstMissionSave();
        }
    }

    /// <summary>
    /// Builds one MissionData whose one-day missions are the table rows stamped with TimeSc's
    /// current date. Its feat missions are the feat table list. It is appended to UserData.Mission
    /// and saved.
    /// </summary>
    public static void FirstMissionSave()
    {
        MissionData mission = new MissionData();

        for (int i = 0; i < DataReader.Instance.OneDayMissionDataList.Count; i++)
        {
            MissionData.ONE_DAY_MISSION csv = DataReader.Instance.OneDayMissionDataList[i];
            csv.Day = System.DateTime.Now.ToString();
            csv.Year = TimeSc.Instance.Year;
            csv.Month = TimeSc.Instance.Month;
            csv.Day = TimeSc.Instance.Day;
            mission.OneDayMission.Add(csv);
        }

        mission.FeatMission = DataReader.Instance.FeatMissionDataList;

        UserData.Mission.Add(mission);
        SaveMission(string.Empty);
    }

    public static void SaveBoxInfo(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.bInfoList);

        PlayerPrefs.SetString("BoxInfo" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Only when the save has fewer entries than BoxDataList, each table box whose ID is not yet
    /// saved gets a new entry with ID and Name. A save with as many or more entries is kept as it
    /// is, even if its IDs differ from the table.
    /// </summary>
    public static void LoadBoxInfo(string sub)
    {
        string data = PlayerPrefs.GetString("BoxInfo" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveBoxInfo> loadData = (List<UserData.SaveBoxInfo>)br.Deserialize(ms);
            UserData.bInfoList = loadData;

            if (UserData.bInfoList.Count < DataReader.Instance.BoxDataList.Count)
            {
                for (int i = 0; i < DataReader.Instance.BoxDataList.Count; i++)
                {
                    BoxData boxData = DataReader.Instance.BoxDataList[i];
                    bool isHave = false;
                    for (int j = 0; j < UserData.bInfoList.Count; j++)
                    {
                        if (UserData.bInfoList[j].ID == boxData.ID)
                        {
                            isHave = true;
                            break;
                        }
                    }

                    if (!isHave)
                    {
                        UserData.SaveBoxInfo info = new UserData.SaveBoxInfo();
                        info.ID = boxData.ID;
                        info.Name = boxData.Name;
                        UserData.bInfoList.Add(info);
                    }
                }

            }
        }
        else
        {
            FirstBoxInfoSave();
        }
    }

    /// <summary>
    /// One entry per box table row, with zero buys and opens, then saved.
    /// </summary>
    public static void FirstBoxInfoSave()
    {
        for (int i = 0; i < DataReader.Instance.BoxDataList.Count; i++)
        {
            BoxData data = DataReader.Instance.BoxDataList[i];
            UserData.SaveBoxInfo info = new UserData.SaveBoxInfo();
            info.ID = data.ID;
            info.Name = data.Name;
            info.BuyCount = 0;
            info.OpenCount = 0;
            UserData.bInfoList.Add(info);
        }
        SaveBoxInfo(string.Empty);
    }

    /// <summary>
    /// Type 0 adds a purchase and type 1 an open to every entry with that ID. Any other type, or an
    /// unknown ID, changes nothing but still saves.
    /// </summary>
    public static void BoxInfoCheckSave(int ID, int type)
    {
        for (int i = 0; i < UserData.bInfoList.Count; i++)
        {
            if (ID == UserData.bInfoList[i].ID)
            {
                if (type == 0)
                {
                    UserData.bInfoList[i].BuyCount += 1;
                }
                else if (type == 1)
                {
                    UserData.bInfoList[i].OpenCount++;
                }
            }
        }

        SaveBoxInfo(string.Empty);
    }

    public static void SaveImplementInfo(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.iInfoList);

        PlayerPrefs.SetString("ImplementInfo" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Unlike box info, new implement table rows are not added to an existing save.
    /// </summary>
    public static void LoadImplementInfo(string sub)
    {
        string data = PlayerPrefs.GetString("ImplementInfo" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveImplementInfo> loadData = (List<UserData.SaveImplementInfo>)br.Deserialize(ms);
            UserData.iInfoList = loadData;
        }
        else
        {
            FirstImplementInfoSave();
        }
    }

    public static void FirstImplementInfoSave()
    {
        for (int i = 0; i < DataReader.Instance.ImplementDataList.Count; i++)
        {
            ImplementData data = DataReader.Instance.ImplementDataList[i];
            UserData.SaveImplementInfo info = new UserData.SaveImplementInfo();
            info.ID = data.ID;
            info.Name = data.Name;
            info.BuyCount = 0;
            info.UseCount = 0;
            UserData.iInfoList.Add(info);
        }
        SaveImplementInfo(string.Empty);
    }

    /// <summary>
    /// Same counters as BoxInfoCheckSave, for implements: type 0 counts a purchase and type 1 a
    /// use.
    /// </summary>
    public static void BoxImplementCheckSave(int ID, int type)
    {
        for (int i = 0; i < UserData.iInfoList.Count; i++)
        {
            if (ID == UserData.iInfoList[i].ID)
            {
                if (type == 0)
                {
                    UserData.iInfoList[i].BuyCount += 1;
                }
                else if (type == 1)
                {
                    UserData.iInfoList[i].UseCount++;
                }
            }
        }

        SaveImplementInfo(string.Empty);
    }

    public static void SaveEventBGInfo(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.EventBG);

        PlayerPrefs.SetString("EventBG" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadEventBGInfo(string sub)
    {
        string data = PlayerPrefs.GetString("EventBG" + sub);
        // No fallback: without a pref, UserData.EventBG stays as it is.
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveEventBG> loadData = (List<UserData.SaveEventBG>)br.Deserialize(ms);
            UserData.EventBG = loadData;
        }
    }

    /// <summary>
    /// Records an event background ID once; a repeated ID neither adds an entry nor writes prefs.
    /// </summary>
    public static void SaveEventBG(int ID)
    {
        bool isNew = true;
        for (int i = 0; i < UserData.EventBG.Count; i++)
        {
            if(UserData.EventBG[i].ID == ID)
            {
                isNew = false;
            }
        }

        if (isNew)
        {
            UserData.SaveEventBG dat = new UserData.SaveEventBG();
            dat.ID = ID;

            UserData.EventBG.Add(dat);

            SaveEventBGInfo(string.Empty);
        }
    }

    public static void SaveUseCoupon(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.UseCouponList);

        PlayerPrefs.SetString("UseCoupon" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadUseCoupon(string sub)
    {
        string data = PlayerPrefs.GetString("UseCoupon" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<CouponData> loadData = (List<CouponData>)br.Deserialize(ms);
            UserData.UseCouponList = loadData;
        }
    }

    /// <summary>
    /// Checks a code against the coupon table, then against coupons already used. When the code is
    /// found and unused, the result is 1, and the coupon is added to UseCouponList only if isSave
    /// is true; prefs are not written here. The result is 2 for a code already used and 3 for a
    /// code not in the table.
    /// </summary>
    public static int CouponUse(string Code, bool isSave)
    {
        // 타입 1 : 적용완료 2 : 사용한 코드 3 : 코드를 찾을 수 없음
        int check = 1;
        CouponData cData = null;
        // Every mismatch sets 3, and a match sets 1 and stops, so a table row with the code
        // anywhere gives 1 and cData is that row.
        for (int i = 0; i < DataReader.Instance.CouponDataList.Count; i++)
        {
            cData = DataReader.Instance.CouponDataList[i];
            
            if(cData.Code == Code)
            {
                check = 1;
                break;
            }
            else
            {
                check = 3;
            }
        }
        if (check == 1)
        {
            // The whole used list is scanned, and any entry with the same code gives 2.
            for (int i = 0; i < UserData.UseCouponList.Count; i++)
            {
                if (UserData.UseCouponList[i].Code == Code)
                {
                    check = 2;
                }
            }
            if (check == 1 && isSave)
            {
                UserData.UseCouponList.Add(cData);
            }
        }

        return check;
    }

    public static void SaveEtcItem(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.EtcItem);

        PlayerPrefs.SetString("EtcItem" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadEtcItem(string sub)
    {
        string data = PlayerPrefs.GetString("EtcItem" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveEtcItem> loadData = (List<UserData.SaveEtcItem>)br.Deserialize(ms);
            UserData.EtcItem = loadData;
        }
    }

    /// <summary>
    /// Adds count to an existing entry with that ID. Otherwise it builds an entry from the shop
    /// table's ID and Name, adds count to its starting Count and appends it. The list is saved in
    /// both cases. A negative count lowers the stored amount with no floor.
    /// </summary>
    public static void EtcItemSave(int ID, int count)
    {
        bool haveCheck = false;
        int index = 0;

        for (int i = 0; i < UserData.EtcItem.Count; i++)
        {
            if (UserData.EtcItem[i].ID == ID)
            {
                index = i;
                haveCheck = true;
                break;
            }
        }

        if (haveCheck)
        {
            UserData.EtcItem[index].Count += count;
        }
        else
        {
            UserData.SaveEtcItem item = new UserData.SaveEtcItem();
            ShopEtcData csv = DataReader.Instance.GetEtcItemData(ID);
            item.ID = csv.ID;
            item.Name = csv.Name;
            item.Count += count;

            UserData.EtcItem.Add(item);
        }

        SaveEtcItem(string.Empty);
    }

    public static void SavePackageItem(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.BuyPackageList);

        PlayerPrefs.SetString("PackageItem" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadPackageItem(string sub)
    {
        string data = PlayerPrefs.GetString("PackageItem" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<ShopData> loadData = (List<ShopData>)br.Deserialize(ms);
            UserData.BuyPackageList = loadData;
        }
    }

    /// <summary>
    /// Records a shop package once by ID; the list is saved even when the ID was already there.
    /// </summary>
    public static void PackageItemBuy(int ID)
    {
        bool check = true;
        for (int i = 0; i < UserData.BuyPackageList.Count; i++)
        {
            if (UserData.BuyPackageList[i].ID == ID)
            {
                check = false;
            }
        }
        if (check)
        {
            UserData.BuyPackageList.Add(DataReader.Instance.GetShopData(ID));
        }

        SavePackageItem(string.Empty);
    }

    public static void SaveTutorial(string sub)
    {
        PlayerPrefs.SetString("Tutorial" + sub, UserData.Tutorial);
    }

    public static void LoadTutorial(string sub)
    {
        string data = PlayerPrefs.GetString("Tutorial" + sub);
        // An empty saved string counts as no save and leaves UserData.Tutorial unchanged; the
        // story, background index and advertising loaders follow the same rule.
        if (!string.IsNullOrEmpty(data))
        {
            UserData.Tutorial = data;
        }
    }

    public static void SaveStory(string sub)
    {
        PlayerPrefs.SetString("Story" + sub, UserData.Story);
    }

    public static void LoadStory(string sub)
    {
        string data = PlayerPrefs.GetString("Story" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            UserData.Story = data;
        }
    }

    public static void SaveMySpace(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.MySpaceList);

        PlayerPrefs.SetString("UserMySpace" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Each saved data entry is replaced by the current table row with the same ID, so only IDs
    /// come from the save, while EquipSlotItemID and EquipSlotBgItemID keep their saved values. An
    /// empty saved list, or no pref, is rebuilt as on a first run.
    /// </summary>
    public static void LoadMySpace(string sub)
    {
        string data = PlayerPrefs.GetString("UserMySpace" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.SaveMySpaceData> loadData = (List<UserData.SaveMySpaceData>)br.Deserialize(ms);
            UserData.MySpaceList = loadData;

            if (UserData.MySpaceList.Count <= 0)
            {
                FirstMySpace();
            }
            else
            {
                for (int i = 0; i < UserData.MySpaceList.Count; i++)
                {
                    UserData.SaveMySpaceData mySpace = UserData.MySpaceList[i];

                    for (int j = 0; j < mySpace.data.Count; j++)
                    {
                        mySpace.data[j] = DataReader.Instance.GetMySpaceData(mySpace.data[j].ID);
                    }
                } 
            }
        }
        else
        {
            FirstMySpace();
        }
    }

    /// <summary>
    /// Rebuilds the my-space list from the table, one group per Type, each with empty slot IDs,
    /// then saves it.
    /// </summary>
    public static void FirstMySpace()
    {
        int currentType = 0;
        UserData.MySpaceList = new List<UserData.SaveMySpaceData>();

        for (int i = 0; i < DataReader.Instance.MySpaceDataList.Count; i++)
        {
            MySpaceData data = DataReader.Instance.MySpaceDataList[i];
            UserData.SaveMySpaceData add = new UserData.SaveMySpaceData();
            // Rows must be ordered by Type from 1 upward with no gap. The first Type 1 row opens
            // group 0 with EquipItemCount slot IDs of "0", later Type 1 rows join it, and the
            // first Type 2 row opens group 1. A skipped type opens a group that the row never
            // joins.
            if (data.Type != currentType)
            {
                currentType++;
                add.EquipSlotItemID = new List<string>();
                for (int j = 0; j < data.EquipItemCount; j++)
                {
                    add.EquipSlotItemID.Add("0");
                }

                UserData.MySpaceList.Add(add);
            }

            if (data.Type == currentType)
            {
                UserData.MySpaceList[currentType - 1].data.Add(data);
            }
        }

        for (int i = 0; i < UserData.MySpaceList.Count; i++)
        {
            UserData.SaveMySpaceData myRoom = UserData.MySpaceList[i];
            // Every group needs at least one row. The background slot count comes from the first
            // row's EquipCount n: 0 when n < 6, otherwise floor(n/3) * floor(n/6). Example: n=5
            // gives 0, n=7 gives 2*1 = 2, and n=12 gives 4*2 = 8.
            float temp1 = myRoom.data[0].EquipCount;
            float temp2 = (float)System.Math.Floor(temp1 / 3.0f);
            float temp3 = (float)System.Math.Floor(temp1 / 6.0f);
            int temp4 = (int)System.Math.Floor(temp1 / 6.0f);

            temp1 = temp2;

            if(temp2 == 0)
            {
                temp1 = 0;
            }

            if (temp3 == 0)
            {
                temp1 = 0;
            }
            else
            {
                temp1 = temp1 * temp4;
            }

            myRoom.EquipSlotBgItemID = new List<string>();
            for (int j = 0; j < temp1; j++)
            {
                myRoom.EquipSlotBgItemID.Add("0");
            }
        } 

        SaveMySpace(string.Empty);
    }

    public static void SaveBgSelectIndex(string sub)
    {
        PlayerPrefs.SetString("BgSelectIndex" + sub, UserData.BGSelectIndex);
    }

    public static void LoadBgSelectIndex(string sub)
    {
        string data = PlayerPrefs.GetString("BgSelectIndex" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            UserData.BGSelectIndex = data;
        }
    }

    public static void SaveAdvertising(string sub)
    {
        PlayerPrefs.SetString("Advertising" + sub, UserData.Advertising);
    }

    public static void LoadAdvertising(string sub)
    {
        string data = PlayerPrefs.GetString("Advertising" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            UserData.Advertising = data;
        }
    }

    public static void SaveAdListInfo(string sub)
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bw.Serialize(ms, UserData.AdListInfo);

        PlayerPrefs.SetString("AdListInfo" + sub, System.Convert.ToBase64String(ms.GetBuffer()));
    }

    public static void LoadAdListInfo(string sub)
    {
        string data = PlayerPrefs.GetString("AdListInfo" + sub);
        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter br = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            List<UserData.AdListInfoData> loadData = (List<UserData.AdListInfoData>)br.Deserialize(ms);
            UserData.AdListInfo = loadData;
        }
    }

    /// <summary>
    /// Returns true when Name is already listed. Otherwise it adds Name and returns false. Only
    /// memory changes; AllSave writes the list through SaveAdListInfo.
    /// </summary>
    public bool AdListCheck(string Name)
    {
        bool isCheck = false;

        for (int i = 0; i < UserData.AdListInfo.Count; i++)
        {
            if (Name == UserData.AdListInfo[i].Name)
            {
                isCheck = true;
                break;
            }
        }

        if (!isCheck)
        {
            UserData.AdListInfoData data = new UserData.AdListInfoData();
            data.Name = Name;
            UserData.AdListInfo.Add(data);
        }
        return isCheck;
    }

    #endregion

    /// <summary>
    /// Saves everything, then, when pushes are on, schedules one local alarm for the hired job that
    /// takes longest to reach its box cap.
    /// </summary>
    private void OnApplicationQuit()
    {
        AllSave(string.Empty);

        if (UserData.PushKey == 1)
        {
            JobTimeCheck();
        }
    }

    /// <summary>
    /// Unity passes true when the app goes into the background, and the full state is saved then.
    /// </summary>
    private void OnApplicationPause(bool isCheck)
    {
        if (isCheck)
        {
            AllSave(string.Empty);
        }
    }
    /// <summary>
    /// UserData.SetDriveData gathers the state into UserData.SaveData. That value is put under the
    /// key "UserData", serialized, and handed to GPSManager as raw bytes rather than Base64.
    /// DriveLoadData reads back this exact layout.
    /// </summary>
    public void DriveSaveData()
    {
        BinaryFormatter bw = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        
        UserData.SetDriveData();

        Hashtable table = new Hashtable();
        table.Add("UserData", UserData.SaveData);

        bw.Serialize(ms, table);

        byte[] buf = ms.GetBuffer();

        GPSManager.Instance.SetSaveData(buf);
    }

    /// <summary>
    /// Applies a cloud blob through UserData.SetUserData, writes it to PlayerPrefs with AllSave,
    /// then reloads scene 0 so that Start runs again and reads the new prefs. A blob without the
    /// "UserData" key changes nothing in UserData but still saves and reloads.
    /// </summary>
    public void DriveLoadData(byte[] Data)
    {
        BinaryFormatter br = new BinaryFormatter();
        MemoryStream ms = new MemoryStream(Data);

        Hashtable table = new Hashtable();
        table = (Hashtable)br.Deserialize(ms);
        foreach (DictionaryEntry de in table)
        {
            if (de.Key.ToString() == "UserData")
            {
                UserData.SetUserData((UserData.DriveData)de.Value);
            }
        }

        AllSave(string.Empty);
        OptionPopup.Instance.isLoading = true;

        Application.LoadLevel(0);
    }

    /// <summary>
    /// Writes every section listed below under the given key suffix.
    /// </summary>
    public void AllSave(string sub)
    {
        SaveOwnBoxCount(sub);
        SaveCumulativeBoxCount(sub);
        SaveJewelCount(sub);
        SaveAutoLevelData(sub);
        SaveUsingBoxData(sub);
        SaveUsingKitData(sub);
        SaveEquipKitData(sub);
        SaveSoundKey(sub);
        SaveEffectKey(sub);
        SaveItemData(sub);
        SaveBuffTime(sub);
        SaveResultTime(sub);
        // The login time is set to now before it is saved, so the stored value is the moment of
        // this save.
        UserData.UserLogInTime = System.DateTime.Now;
        SaveLogInTime(sub);
        SaveGTime(sub);
        SaveBoxLavel(sub);
        SavePromoteBoxIndex(sub);
        SavePromoteItem(sub);
        SaveAttendanceDay(sub);
        SaveJob(sub);
        SaveMission(sub);
        SaveBoxInfo(sub);
        SaveImplementInfo(sub);
        SaveEventBGInfo(sub);
        SaveUseCoupon(sub);
        SaveEtcItem(sub);
        SavePackageItem(sub);
        SaveTutorial(sub);
        SaveStory(sub);
        SaveMySpace(sub);
        SaveBgSelectIndex(sub);

        SaveAdvertising(sub);
        SaveAdListInfo(sub);
    }

    /// <summary>
    /// The coin load must come before the cumulative-coin load, whose fallback copies the coin
    /// value.
    /// </summary>
    public void AllLoad(string sub)
    {
        LoadOwnLoadBoxCount(sub);
        LoadCumulativeBoxCount(sub);
        LoadUsingBoxData(sub);
        LoadAutoLevelData(sub);
        LoadUsingKitData(sub);
        LoadEquipKitData(sub);
        LoadSoundKey(sub);
        LoadEffectKey(sub);
        LoadPushKey(sub);
        LoadItemData(sub);
        LoadBuffTime(sub);
        LoadResultTime(sub);
        LoadReview(sub);
        LoadGTime(sub);
        LoadLogInTime(sub);
        LoadBoxLavel(sub);
        LoadPromoteBoxIndex(sub);
        LoadJewelCount(sub);
        LoadPromoteItem(sub);
        LoadAttendanceDay(sub);
        LoadJob(sub);
        LoadMission(sub);
        LoadBoxInfo(sub);
        LoadImplementInfo(sub);
        LoadEventBGInfo(sub);
        LoadUseCoupon(sub);
        LoadEtcItem(sub);
        LoadPackageItem(sub);
        LoadTutorial(sub);
        LoadStory(sub);
        LoadMySpace(sub);
        LoadBgSelectIndex(sub);

        LoadAdvertising(sub);
        LoadAdListInfo(sub);
    }

    /// <summary>
    /// For each hired job with a start time, computes the seconds left until its box cap is
    /// reached: (cap / per-interval yield) * dTime, minus the elapsed time. Example: a cap of 150,
    /// a yield of 20 and dTime 600 give 4500 s; with 1000 s elapsed, 3500 s are left. Jobs already
    /// at their cap are left out.
    /// </summary>
    public void JobTimeCheck()
    {
        List<int> dataTime = new List<int>();

        for (int i = 0; i < UserData.Job.Count; i++)
        {
            if (!string.IsNullOrEmpty(UserData.Job[i].JobStartTime) && UserData.Job[i].Employ)
            {
                System.TimeSpan checkTime = System.DateTime.Now - System.DateTime.Parse(UserData.Job[i].JobStartTime);
                float time = (checkTime.Days * 24f * 60f * 60f) + (checkTime.Hours * 60 * 60) + (checkTime.Minutes * 60) + (checkTime.Seconds);

                float MaxTime = (float)JobGetMaxBox(UserData.Job[i]) / (float)JobGetBoxValue(UserData.Job[i]) * UserData.Job[i].dTime;
                time = MaxTime - time;

                if (time <= 0)
                {
                    time = 0;
                }
                else
                {
                    dataTime.Add((int)time);
                }
            }
        }

        if (dataTime.Count > 0)
        {
            // The list is sorted ascending and read from the end, so the alarm uses the largest
            // non-zero wait, when the last job fills. The != 0 test skips waits cut to 0 by the
            // int cast, such as 0.4 s. Only one alarm is set.
            dataTime.Sort();

            for (int j = dataTime.Count - 1; j >= 0; j--)
            {
                if (dataTime[j] != 0)
                {
                    ClientAlarm.Instance.SetClientAlarm("[속보]알바생 농땡이치다 결국..", "택배왔다 긴급속보", "일거리가 없는 알바생이 놀고있다는 소식입니다.", dataTime[j]);
                    break;
                }
            }
        }
    }
}
