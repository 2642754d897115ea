/*
 * Keeps the player's progress in static fields and converts it to and from DriveData, a
 * serializable snapshot whose fields have the same names. SetUserData loads a snapshot. It copies
 * the scalars, refills each static list from the snapshot's lists (mostly reusing the same entry
 * objects) and refreshes job and mission entries from DataReader tables. SetDriveData does the
 * reverse: it replaces SaveData with a new DriveData filled from the statics and calls SetBoxData,
 * SetImplementData and SetEImplementData to fill the box and tool parts. The smaller helpers
 * search or edit the static item, room, cooldown and job lists in place.
 */
using UnityEngine;
using System.Collections.Generic;		// 리스트 사용

/// <summary>
/// 게임에서 쓰이는 유저의 정보가 들어가는 변수
/// </summary>
public static class UserData
{
    /// <summary>
    /// One inventory entry, an item ID with its held count. DeleteItem floors Count at 0, and
    /// SaveItemList treats a Count of 0 as not owned.
    /// </summary>
    [System.Serializable]
    public class SaveItemData
    {
        public int ID;
        public int Count;
    }
    /// <summary>
    /// One room's layout. CreateRoom appends 84 entries to Items and 4 to RoomBG, and SetRoom
    /// writes IDs into those entries by tile index.
    /// </summary>
    [System.Serializable]
    public class SaveRoomData
    {
        public int ID;
        public bool Own;
        public List<ItemInfo> Items = new List<ItemInfo>();
        public List<RoomBGInfo> RoomBG = new List<RoomBGInfo>();
    }

    /// <summary>
    /// One item slot of a room. ItemID is 0 on a new slot until SetRoom writes into it.
    /// </summary>
    [System.Serializable]
    public class ItemInfo
    {
        public int ItemID;
    }
    [System.Serializable]
    public class RoomBGInfo
    {
        public int BGID;
    }

    /// <summary>
    /// One cooldown slot. CFBuffIndex and CFResultIndex treat a slot whose ClickCool is 0 or below
    /// as free to use.
    /// </summary>
    [System.Serializable]
    public class SaveTime
    {
        public System.DateTime ClickTime;   // 클릭한 시간
        public float ClickCool;         // 쿨타임
    }

    /// <summary>
    /// 박스의 내부레벨 정보
    /// </summary>
    [System.Serializable]
    public class SaveBoxLevel 
    {
        public int BoxType;             // 박스 타입
        public int BoxLevel;           // 박스의 레벨
        public int BoxID;               // 박스 ID
        public int TouchCount;          // 박스 터치횟수
        /// <summary>
        /// Starts true on every new instance, while the other fields of this class start at 0.
        /// </summary>
        public bool GetItemState = true;     // 아이템 상태

        public List<PromoteItemSlot> piSlot = new List<PromoteItemSlot>();      // 승급아이템 상태
    }

    /// <summary>
    /// Has the same three fields as SavePromoteItem, but is kept per box level in
    /// SaveBoxLevel.piSlot.
    /// </summary>
    [System.Serializable]
    public class PromoteItemSlot 
    {
        public int ID;
        public int Type;
        public string Name = string.Empty;
    }

    [System.Serializable]
    public class SavePromoteItem
    {
        public int ID;
        public int Type;
        public string Name = string.Empty;
    }

    /// <summary>
    /// 출석부
    /// </summary>
    [System.Serializable]
    public class SaveAttendance
    {
        public int DayNum;              // 지금까지 접속한 날
        public string Year = string.Empty;
        public string Month = string.Empty;
        public string Day = string.Empty;                  // 접속한 날짜
    }

    /// <summary>
    /// 잡데이터
    /// </summary>
    [System.Serializable]
    public class SaveJob
    {
        //기본정보
        public int ID;
        public int Class;
        public int Level;			// 레벨
        /// <summary>
        /// dTime, MaxLevel, GetBox, GetMaxBox, LevelUpBox, BankBuyType and BankBuySum are
        /// overwritten from DataReader's job table whenever SetUserData or SetDriveData runs.
        /// Values stored in these fields by a save therefore do not survive a load.
        /// </summary>
        public int MaxLevel;        // 노동력이 회복할 수 있는 박스 초과 허용량

        public string NickName = string.Empty;
        public string Image = string.Empty;         // 이미지
        public string Explain = string.Empty;       // 설명
        public string Warning = string.Empty;       // 최종    

        //일하는 속도
        public int dTime;           // 일하는 속도(초단위)
        public int BoxID;           // DataManager의 Box에서 가져온다
        public int GetBox;          // 임시
        public int GetMaxBox;       // 레벨당 증가량
        public int LevelUpBox;      // 소지한 금액이 해당 액수 만큼 연속 3회 차면 레벨이 상승하는 기준값

        //장비착용
        public int BuyType;			// 장비착용 재화 타입 1.돈 2.GCoin
        public int BuySum;			// 장비착용 재화 값

        public int BankBuyType;		// 은행계좌개설 재화 = 타입
        public int BankBuySum;		// 은행계좌개설 재화 = 값
        
        public bool BankOpen;       // 계좌 개설여부
        public string JobStartTime;
        public bool Employ;         // true면 스스로 일하고 돈이 모이고 있다는 의미
    }

    /// <summary>
    /// 박스 정보
    /// </summary>
    [System.Serializable]
    public class SaveBoxInfo
    {
        public int ID;          // 박스 ID
        public int BuyCount;        // 박스 구매 카운트
        public int OpenCount;       // 박스 개봉 카운트
        public string Name = string.Empty;
    }

    /// <summary>
    /// 도구 정보
    /// </summary>
    [System.Serializable]
    public class SaveImplementInfo
    {
        public int ID;          // 도구 ID
        public int BuyCount;        // 도구 구매 카운트
        public int UseCount;       // 도구 소모 카운트
        public string Name = string.Empty;
    }

    /// <summary>
    /// 업적 리스트
    /// </summary>
    [System.Serializable]
    public class SaveEventBG
    {
        public int ID;
    }

    /// <summary>
    /// 소모_아이템 리스트
    /// </summary>
    [System.Serializable]
    public class SaveEtcItem
    {
        public int ID;
        public int Count;
        public string Name = string.Empty;
    }

    /// <summary>
    /// 스페이스 데이터
    /// </summary>
    [System.Serializable]
    public class SaveMySpaceData
    {
        public int BuildPhase;
        public int BuildAccrueSum;
        public int Build;

        public List<MySpaceData> data = new List<MySpaceData>();

        public List<string> EquipSlotItemID = new List<string>();       // 장착한 슬롯번호
        public List<string> EquipSlotBgItemID = new List<string>();     // 장착한 슬롯번호 (배경용)
    }

    #region SAVE
    /// <summary>
    /// Save : 박스 데이터
    /// </summary>
    [System.Serializable]
    public class DriveBoxData
    {
        /// <summary>
        /// Mirrors BoxData field for field. SetBoxData copies each field out of the static Box, and
        /// SetUserData rebuilds Box by passing this object to the BoxData constructor.
        /// </summary>
        public int ID;           // 고유 ID
        public int Type;            // 박스 type
        public string Name = string.Empty;          // 박스이름
        public string Image = string.Empty;         // 박스외양
        public int TouchCount;      // 터치 형태
        public int TouchTime;       // 터치 열릴때 남은 횟수
        public int PerFail;         // 실패 확률
        public int MinGrade;        // 최저 도구
        public int MaxGrade;        // 최대 도구
        /// <summary>
        /// The five item and grade pairs are kept as separate fields, and SetBoxData copies each
        /// one individually.
        /// </summary>
        public int Item_1;          // 아이템1
        public int Item_Grade_1;    // 아이템등급1
        public int Item_2;      			
        public int Item_Grade_2;   
        public int Item_3;      			
        public int Item_Grade_3;   
        public int Item_4;      			
        public int Item_Grade_4;
        public int Item_5;      			
        public int Item_Grade_5;

        public int GetBox;			//클릭 한번당 경험치량
        public int GoodsType;
        public int Cost;
    }

    /// <summary>
    /// 도구 데이터
    /// </summary>
    [System.Serializable]
    public class DriveImplementData
    {
    	/// <summary>
    	/// Serves both the current tool and the equipped tool. SetImplementData and
    	/// SetEImplementData fill the two instances held in DriveData.
    	/// </summary>
    	public int ID;       			// 고유 ID
    	public string Image = string.Empty;  		// 도구 이미지
    	public string Name = string.Empty;		// 도구 이름
    	public int Grade;     		// 도구 등급
    	public int TouchCount;		// 도구 사용횟수
        public int UseCount;        // 도구 소모량
    	public int Critical;		// 도구 크리티컬
        public int Cost;      		
    }

    /// <summary>
    /// 광고 데이터 서버 접속
    /// </summary>
    [System.Serializable]
    public class AdListInfoData
    {
        public string Name = string.Empty;
    }

    /// <summary>
    /// Json으로 저장되서 연동 될 유저 데이터의 정보
    /// </summary>
    [System.Serializable]
    public class DriveData
    {
        /// <summary>
        /// Every field here has a static counterpart of the same name further down. SetUserData
        /// reads these fields into the statics and SetDriveData writes them back, so a field added
        /// here needs a line in both methods.
        /// </summary>
        public int Coin;
        public int CumulativeCoin;
        public int Jewel;
        public int PromoteBoxIndex;
        public int OpenBoxCount;
        public bool isReview;
        public System.DateTime UserLogInTime;
        public string Advertising = string.Empty;
        public List<AdListInfoData> AdListInfo = new List<AdListInfoData>();
        /// <summary>
        /// A fresh DriveData starts AutoLevel, SoundKey, EffectKey and PushKey at 1 rather than 0.
        /// </summary>
        public int AutoLevel = 1;
        public DriveBoxData Box = new DriveBoxData();
        public DriveImplementData Implement = new DriveImplementData();
        public DriveImplementData EquipImplement = new DriveImplementData();

        public List<SaveItemData> ItemList = new List<SaveItemData>();
        /// <summary>
        /// Keyed by item ID and built alongside ItemList, but only from the first
        /// DataReader.Instance.ItemDataList.Count entries of that list.
        /// </summary>
        public Dictionary<int, SaveItemData> ItemDic = new Dictionary<int, SaveItemData>();
        public List<SaveRoomData> RoomList = new List<SaveRoomData>();
    	public List<SavePromoteItem> PromoteItemList = new List<SavePromoteItem>();
    	public SaveAttendance Attendance = new SaveAttendance();
        public List<SaveJob> Job = new List<SaveJob>();
        public List<MissionData> Mission = new List<MissionData>();
        public List<SaveEventBG> EventBG = new List<SaveEventBG>();
        public List<SaveEtcItem> EtcItem = new List<SaveEtcItem>();

        public int SoundKey = 1;
        public int EffectKey = 1;
        public int PushKey = 1;
        public List<SaveTime> BuffTimeList = new List<SaveTime>();
        public List<SaveTime> ResultTimeList = new List<SaveTime>();

        public List<SaveBoxLevel> bLevel = new List<SaveBoxLevel>();
        public List<SaveBoxInfo> bInfoList = new List<SaveBoxInfo>();
        public List<SaveImplementInfo> iInfoList = new List<SaveImplementInfo>();

        public List<CouponData> UseCouponList = new List<CouponData>();
        public List<ShopData> BuyPackageList = new List<ShopData>();

        /// <summary>
        /// Tutorial, Story and BGSelectIndex are kept as strings, with "0" as the starting value.
        /// </summary>
        public string Tutorial = "0";
        public string Story = "0";
        public List<SaveMySpaceData> MySpaceList = new List<SaveMySpaceData>();

        public string BGSelectIndex = "0";
        public SaveGCool GCool = new SaveGCool();
    }

    /// <summary>
    /// Holds two cooldown values. SetUserData and SetDriveData pass one SaveGCool object between
    /// the static GCool and the snapshot instead of copying it.
    /// </summary>
    [System.Serializable] public class SaveGCool
    {
    	public float GBuffCool;		// 코인 버프 쿨타임
    	public float GResultCool;
    }
    #endregion

    /// <summary>
    /// The statics from here down are the live game state read and changed during play; each one
    /// mirrors the DriveData field with the same name.
    /// </summary>
    public static System.DateTime UserLogInTime;
    /// <summary>
    /// SetDriveData replaces this with a new DriveData on every call, and SetBoxData,
    /// SetImplementData and SetEImplementData then write into its parts.
    /// </summary>
    public static DriveData SaveData = new DriveData();
    public static DriveData LoadData = new DriveData();
    public static string Advertising = string.Empty;
    public static List<AdListInfoData> AdListInfo = new List<AdListInfoData>();
    public static int Coin = 0;
    public static int CumulativeCoin = 0;
    public static int Jewel = 0;
    public static int PromoteBoxIndex = 0;
    public static int AutoLevel = 1;

    /// <summary>
    /// Runtime forms of the box and the tools. They are converted to DriveBoxData and
    /// DriveImplementData when saving, and rebuilt through their constructors when loading.
    /// </summary>
    public static BoxData Box = new BoxData();
    public static ImplementData Implement = new ImplementData();
    public static ImplementData EquipImplement = new ImplementData();

    /// <summary>
    /// 유저의 아이템 갯수 [ID, Count] => { 200, 10 }
    /// </summary>
    public static List<SaveItemData> ItemList = new List<SaveItemData>();
    /// <summary>
    /// Indexes the same SaveItemData objects that ItemList holds, so a Count changed through either
    /// one shows through the other. The helper methods below search only ItemList.
    /// </summary>
    public static Dictionary<int, SaveItemData> ItemDic = new Dictionary<int, SaveItemData>();



    public static List<SaveRoomData> RoomList = new List<SaveRoomData>();   

	/// <summary> 박스 승급아이템 리스트</summary>
	public static List<SavePromoteItem> PromoteItemList = new List<SavePromoteItem>();

	/// <summary>
	/// 출석부
	/// </summary>
	public static SaveAttendance Attendance = new SaveAttendance();

    /// <summary>
    /// 잡 리스트
    /// </summary>
    public static List<SaveJob> Job = new List<SaveJob>();

    /// <summary>
    /// 미션 리스트
    /// </summary>
    public static List<MissionData> Mission = new List<MissionData>();

    public static List<SaveEventBG> EventBG = new List<SaveEventBG>();      // 이벤트 배경
    public static List<SaveEtcItem> EtcItem = new List<SaveEtcItem>();      // 소모 아이템 리스트

    public static int SoundKey = 1;
    public static int EffectKey = 1;
    public static int PushKey = 1;
    public static int OpenBoxCount = 0;
    public static bool isReview = false;           // 리뷰 중복팝업 방지용
    public static List<SaveTime> BuffTimeList = new List<SaveTime>();   // 누적버튼 버프 시간
    public static List<SaveTime> ResultTimeList = new List<SaveTime>();  // 전광판 버튼 버프 시간

    /// <summary> 보관함 상태 타입</summary>
    public static List<SaveBoxLevel> bLevel = new List<SaveBoxLevel>();

    // 박스 정보
    public static List<SaveBoxInfo> bInfoList = new List<SaveBoxInfo>();
    // 도구 정보
    public static List<SaveImplementInfo> iInfoList = new List<SaveImplementInfo>();

    // 쿠폰 리스트
    public static List<CouponData> UseCouponList = new List<CouponData>();
    // 패키지 리스트
    public static List<ShopData> BuyPackageList = new List<ShopData>();

    public static string Tutorial = "0";
    public static string Story = "0";
    public static List<SaveMySpaceData> MySpaceList = new List<SaveMySpaceData>();

    /// <summary> 배경 누적치 몇번째 배경인가 </summary>
    public static string BGSelectIndex = "0";

    public static SaveGCool GCool = new SaveGCool();

    /// <summary>
    /// 아이템 정보가 있는지 체크하는 함수
    /// </summary>
    /// <param name="_itemID"></param>
    /// <returns></returns>
    public static bool SaveItemList(int _itemID)
    {
        // Checks only the first entry with a matching ID. A missing ID and a Count of 0 both give
        // false. For example, {ID 200, Count 0} gives false and {ID 200, Count 3} gives true.
        for(int i = 0;i < ItemList.Count; i++)
        {
            if(ItemList[i].ID == _itemID)
            {
                // Only exactly 0 counts as not owned, so a negative Count set through SetItem
                // passes this check and returns true.
                if(ItemList[i].Count == 0)
                    return false;

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 유저의 아이템 정보를 가져오는 함수 (인벤토리 정보 가져올때 사용)
    /// </summary>
    /// <param name="_itemID"></param>
    /// <returns></returns>
    public static SaveItemData GetItem(int _itemID)
    {
        // Returns the stored entry itself, so a caller that edits its Count changes the inventory
        // directly. Returns null when no entry has that ID.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].ID == _itemID)
                return ItemList[i];
        }

        return null;
    }

    /// <summary>
    /// The loop has no break, so every entry with this ID gets the new Count. An absent ID is
    /// ignored and no entry is created. The value is not floored at 0.
    /// </summary>
    public static void SetItem(int _id, int _count)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].ID == _id)
            {
                ItemList[i].Count = _count;
            }
        }
    }

    /// <summary>
    /// 아이템 갯수를 증가시키는 함수
    /// </summary>
    /// <param name="_itemID"></param>
    public static void AddItem(int _id)
    {
        // Increments only the first matching entry. If no entry has this ID, nothing is added and
        // the call does nothing.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].ID == _id)
            {
                ItemList[i].Count++;
                break;
            }
        }
    }

    /// <summary>
    /// 아이템 감소시키는 함수
    /// </summary>
    /// <param name="_itemID"></param>
    public static void DeleteItem(int _id)
    {
        // Decrements the first matching entry and floors it at 0, so deleting from a Count of 0
        // leaves 0.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].ID == _id)
            {
                ItemList[i].Count--;
                if (ItemList[i].Count <= 0)
                    ItemList[i].Count = 0;
                break;
            }
        }
    }
    /// <summary>
    /// Subtracts _count from the first matching entry, then floors the result at 0. With Count 3
    /// and _count 5 the result is -2, which is reset to 0. A negative _count raises the count
    /// instead.
    /// </summary>
    public static void DeleteItem(int _id, int _count)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].ID == _id)
            {
                ItemList[i].Count -= _count;
                if (ItemList[i].Count <= 0)
                    ItemList[i].Count = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Uses _ArrayNum as an index into both RoomList and DataReader.Instance.RoomDataList, so
    /// RoomList must already hold an entry at that index. The room's ID is taken from the table
    /// entry at the same position.
    /// </summary>
    public static void CreateRoom(int _ArrayNum)
    {
        RoomList[_ArrayNum].ID = DataReader.Instance.RoomDataList[_ArrayNum].ID;
        RoomList[_ArrayNum].Own = true;

        // Slots are appended, not reset. Calling CreateRoom twice on the same room leaves 168 item
        // slots and 8 background slots, and SetRoom indexes from the start of these lists.
        for (int i = 0; i < 84; i++)
        {
			RoomList[_ArrayNum].Items.Add( new UserData.ItemInfo());            
		}

        for (int i = 0; i < 4; i++)
        {
			RoomList[_ArrayNum].RoomBG.Add( new UserData.RoomBGInfo());            
		}
	}

    /// <summary>
    /// Finds the first room whose ID equals _frameID and writes _itemID into one of its slots.
    /// After CreateRoom, _tileNum must be 0 to 83 for items or 0 to 3 for backgrounds; otherwise
    /// the list indexer throws.
    /// </summary>
    public static void SetRoom(int _type, int _itemID, int _tileNum, int _frameID)
    {
        for(int i = 0; i < RoomList.Count; i++)
        {
            if(RoomList[i].ID == _frameID)
            {
                // Types 1 and 3 both write the item slot and type 2 writes the background slot.
                // Any other type, or a _frameID that matches no room, leaves every room unchanged.
                switch(_type)
                {
                    case 1:
                        RoomList[i].Items[_tileNum].ItemID = _itemID;
                        break;

                    case 2:
                        RoomList[i].RoomBG[_tileNum].BGID = _itemID;
                        break;

                    case 3:
                        RoomList[i].Items[_tileNum].ItemID = _itemID;
                        break;
                }

                break;
            }
        }
    }
    
    /// <summary>
    /// 버프누적버튼 사용한지 체크
    /// </summary>
    /// <returns></returns>
    public static SaveTime CFBuffIndex()
    {
        // Reads exactly the first 12 slots, so BuffTimeList needs at least 12 entries or the
        // indexer throws. Returns the first slot whose ClickCool is 0 or below, or null when all
        // 12 are still cooling down.
        for (int i = 0; i < 12; i++)
        {
            if (BuffTimeList[i].ClickCool <= 0.0f)
            {              
                return BuffTimeList[i];
            }
        }
     
        return null;
    }

    /// <summary>
    /// 전광판버튼 사용한지 체크
    /// </summary>
    /// <returns></returns>
    public static SaveTime CFResultIndex()
    {    
        // Same scan as CFBuffIndex, but over ResultTimeList. It also records the chosen slot's
        // index in GameManager.SaveRIndex; when no slot is free, SaveRIndex keeps its previous
        // value.
        for (int i = 0; i < 12; i++)
        {
            if (ResultTimeList[i].ClickCool <= 0.0f)
            {
                GameManager.SaveRIndex = i;

                return ResultTimeList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 조수 세이브 데이터 반환
    /// </summary>
    public static SaveJob GetSaveJobData( int ID )
    {
        // Linear search that returns the first job with the given ID, or null when there is none.
        for( int i = 0; i < Job.Count; ++i )
            if( Job[ i ].ID == ID )
                return Job[ i ];

        return null;
    }

    /// <summary>
    /// Loads a snapshot into the static fields. Most lists are cleared and refilled with the
    /// snapshot's own entry objects. AdListInfo, Mission, MySpaceList and GCool take the snapshot's
    /// objects outright, so later edits to these statics also change Data.
    /// </summary>
    public static void SetUserData(DriveData Data)
    {
        Advertising = Data.Advertising;
        AdListInfo = Data.AdListInfo;
        Coin = Data.Coin;
        CumulativeCoin = Data.CumulativeCoin;
        Jewel = Data.Jewel;
        PromoteBoxIndex = Data.PromoteBoxIndex;
        AutoLevel = Data.AutoLevel;

        #region GAME SCENE 에서 확인해야할 박스와 도구의 기본 데이터 연동하기
        // The box and both tools go through the BoxData and ImplementData constructors instead of
        // sharing the snapshot's objects.
        Box = new BoxData(Data.Box);
        Implement = new ImplementData(Data.Implement);
        EquipImplement = new ImplementData(Data.EquipImplement);
        #endregion


        #region 기본 아이템 정보 연동하기
        // ItemList and ItemDic get new containers rather than being cleared, so any reference held
        // to the old containers keeps the old contents.
        ItemList = new List<SaveItemData>();
        ItemDic = new Dictionary<int, SaveItemData>();
        for ( int i = 0; i < Data.ItemList.Count; i++ )
        {
            SaveItemData iiData = Data.ItemList[i];
            ItemList.Add(iiData);

            // Only the first ItemDataList.Count entries are indexed; later ones are in ItemList
            // but missing from ItemDic. Dictionary.Add throws ArgumentException if two entries
            // share an ID.
            if(i < DataReader.Instance.ItemDataList.Count)
                ItemDic.Add(iiData.ID, iiData);

        }
        #endregion

        #region 유저의 인벤 위치들
        RoomList.Clear();
        for (int i = 0; i < Data.RoomList.Count; i++)
        {
            SaveRoomData  RData = Data.RoomList[i];
            RoomList.Add( RData );
        }
        #endregion

        #region 유저가 가지고 있는 승급 아이템 리스트
        PromoteItemList.Clear();
        for (int i = 0; i < Data.PromoteItemList.Count; i++)
        {
            SavePromoteItem PiData = Data.PromoteItemList[i];
            PromoteItemList.Add( PiData );
        }
        #endregion

        {
            // Attendance is copied field by field into the existing static object rather than
            // replaced.
            SaveAttendance attendance = Data.Attendance;
            
            Attendance.Year = attendance.Year;
            Attendance.Month = attendance.Month;
            Attendance.Day = attendance.Day;
            Attendance.DayNum = attendance.DayNum;
        }

        #region 유저가 가지고 있는 일꾼들
        Job.Clear();
        for (int i = 0; i < Data.Job.Count; i++)
        {
            SaveJob sjData = Data.Job[i];

			// Tuning values come from DataReader's table for this job ID and overwrite what the
			// snapshot held. Fields such as Level, NickName, BuyType, BuySum, BankOpen,
			// JobStartTime and Employ keep their saved values.
			JobData jData = DataReader.Instance.GetJobData( sjData.ID );

			sjData.dTime = jData.dTime;
			sjData.MaxLevel = jData.MaxLevel;
			sjData.GetBox = jData.GetBox;
			sjData.GetMaxBox = jData.GetMaxBox;
			sjData.LevelUpBox = jData.LevelUpBox;
			sjData.BankBuyType = jData.BankBuyType;
			sjData.BankBuySum = jData.BankBuySum;

			Job.Add( sjData );
        }
        #endregion

		#region 유저가 가지고 있는 미션리스트
		Mission.Clear();
		// Mission now refers to the snapshot's own list. Only Mission[0] is refreshed below, and
		// nothing is refreshed when the list is empty.
		Mission = Data.Mission;

		for( int i = 0; i < DataReader.Instance.OneDayMissionDataList.Count; i++ )
		{
			MissionData.ONE_DAY_MISSION oData = DataReader.Instance.OneDayMissionDataList[ i ];

			// Explain, DataID and reward values of each saved one-day mission are refreshed from
			// the table by position; the mission's other fields keep their saved values. The inner
			// loop indexes the saved Indemnify list by the table's reward count.
			if(Mission.Count > 0 && i < Mission[ 0 ].OneDayMission.Count)
			{
				Mission[ 0 ].OneDayMission[ i ].Explain = oData.Explain;
				Mission[ 0 ].OneDayMission[ i ].DataID = oData.DataID;

				for( int j = 0; j < oData.Indemnify.Count; j++ )
				{
					MissionData.INDEMNIFY iData = oData.Indemnify[ j ];

					Mission[ 0 ].OneDayMission[ i ].Indemnify[ j ].ClearCount = iData.ClearCount;
					Mission[ 0 ].OneDayMission[ i ].Indemnify[ j ].Type = iData.Type;
					Mission[ 0 ].OneDayMission[ i ].Indemnify[ j ].GetNum = iData.GetNum;
				}
			}
		}

        // Table entries beyond the saved count are appended. For example, 5 saved and 8 in the
        // table appends table entries 5 to 7. The appended objects are the table's own entries,
        // not copies.
        if( Mission.Count > 0 && Mission[ 0 ].OneDayMission.Count < DataReader.Instance.OneDayMissionDataList.Count ) // 오데이 미션이 부족한 경우
        {
            for (int i= Mission[0].OneDayMission.Count ; i < DataReader.Instance.OneDayMissionDataList.Count; ++i)
                Mission[0].OneDayMission.Add(DataReader.Instance.OneDayMissionDataList[i]);
        }

		// Same refresh by position, followed by the same append, for feat missions.
		for( int i = 0; i < DataReader.Instance.FeatMissionDataList.Count; i++ )
		{
			MissionData.FEAT_MISSION fData = DataReader.Instance.FeatMissionDataList[ i ];

			if( Mission.Count > 0 && i < Mission[ 0 ].FeatMission.Count )
			{
				Mission[ 0 ].FeatMission[ i ].Explain = fData.Explain;
				Mission[ 0 ].FeatMission[ i ].DataID = fData.DataID;

				for( int j = 0; j < fData.Indemnify.Count; j++ )
				{
					MissionData.INDEMNIFY iData = fData.Indemnify[ j ];

					Mission[ 0 ].FeatMission[ i ].Indemnify[ j ].ClearCount = iData.ClearCount;
					Mission[ 0 ].FeatMission[ i ].Indemnify[ j ].Type = iData.Type;
					Mission[ 0 ].FeatMission[ i ].Indemnify[ j ].GetNum = iData.GetNum;
				}
			}
		}

		if( Mission.Count > 0 && Mission[ 0 ].FeatMission.Count < DataReader.Instance.FeatMissionDataList.Count ) // 피트 미션이 부족한 경우
		{
			for( int i = Mission[ 0 ].FeatMission.Count; i < DataReader.Instance.FeatMissionDataList.Count; ++i )
				Mission[ 0 ].FeatMission.Add( DataReader.Instance.FeatMissionDataList[ i ] );
		}
		#endregion

		#region 유저가 가지고 있는 이벤트 리스트
		EventBG.Clear();
        for (int i = 0; i < Data.EventBG.Count; i++)
        {
            SaveEventBG seData = Data.EventBG[i];
            EventBG.Add(seData);
        }
        #endregion

		#region 유저가 가지고 있는 소모아이템 리스트
		EtcItem.Clear();
		for( int i = 0; i < Data.EtcItem.Count; i++ )
		{
			SaveEtcItem eiData = Data.EtcItem[ i ];
			EtcItem.Add( eiData );
		}
		#endregion

		{
            SoundKey = Data.SoundKey;
            EffectKey = Data.EffectKey;
            PushKey = Data.PushKey;
            OpenBoxCount = Data.OpenBoxCount;
            isReview = Data.isReview;
        }
        
        #region 버프누적버튼 시간 데이터
        // Cooldown slots are reused as they are. CFBuffIndex and CFResultIndex later expect at
        // least 12 entries in each of these lists.
        BuffTimeList.Clear();
        for (int i = 0; i < Data.BuffTimeList.Count; i++)
        {
            SaveTime BData = Data.BuffTimeList[i];
            BuffTimeList.Add(BData);
        }
        #endregion

        #region 전광판 버튼 시간 데이터
        ResultTimeList.Clear();
        for (int i = 0; i < Data.ResultTimeList.Count; i++)
        {
            SaveTime RData = Data.ResultTimeList[i];
            ResultTimeList.Add(RData);
        }
        #endregion

        #region 보관함 상태 타입
        bLevel.Clear();
        for (int i = 0; i < Data.bLevel.Count; i++)
        {
            SaveBoxLevel BData = Data.bLevel[i];
            bLevel.Add(BData);
        }
        #endregion

        #region 박스 정보 타입
        bInfoList.Clear();
        for (int i = 0; i < Data.bInfoList.Count; i++)
        {
            SaveBoxInfo BData = Data.bInfoList[i];
            bInfoList.Add(BData);
        }
        #endregion

        #region 도구 정보 타입
        iInfoList.Clear();
        for (int i = 0; i < Data.iInfoList.Count; i++)
        {
            SaveImplementInfo IData = Data.iInfoList[i];
            iInfoList.Add(IData);
        }
        #endregion

        #region 사용한 쿠폰
        UseCouponList.Clear();
        for (int i = 0; i < Data.UseCouponList.Count; i++)
        {
            // Coupons and bought packages are rebuilt through their constructors instead of being
            // shared with the snapshot.
            CouponData cData = new CouponData(Data.UseCouponList[i]);
            UseCouponList.Add(cData);
        }
        #endregion

        #region 상점목록
        BuyPackageList.Clear();
        for (int i = 0; i < Data.BuyPackageList.Count; i++)
        {
            ShopData cData = new ShopData(Data.BuyPackageList[i]);
            BuyPackageList.Add(cData);
        }
        #endregion
        
        {
			Tutorial = Data.Tutorial;
			Story = Data.Story;
        }

        // MySpaceList and BGSelectIndex are taken directly from the snapshot, with the list shared
        // by reference.
        MySpaceList = Data.MySpaceList;

        BGSelectIndex = Data.BGSelectIndex;

		#region 버튼 쿨타임
		// After this assignment the static GCool and Data.GCool are the same object.
		GCool = Data.GCool;
        GCool.GResultCool = Data.GCool.GResultCool;
        GCool.GBuffCool = Data.GCool.GBuffCool;
        #endregion      
        
        UserLogInTime = Data.UserLogInTime;
	}

    /// <summary>
    /// 데이터 저장전 판별 데이터를 SAVE data로 바꿔주는 함수
    /// </summary>
    public static void SetDriveData()
    {
        // Builds a new snapshot on every call, so SaveData never keeps list entries from an
        // earlier call.
        SaveData = new DriveData();
        SaveData.Advertising = Advertising;
        SaveData.AdListInfo = AdListInfo;
        SaveData.Coin = Coin;
        SaveData.CumulativeCoin = CumulativeCoin;
        SaveData.Jewel = Jewel;
        SaveData.PromoteBoxIndex = PromoteBoxIndex;
        SaveData.AutoLevel = AutoLevel;

        #region 유저 박스 데이터
        // SaveData.Box must be created before SetBoxData runs, because SetBoxData writes into it
        // field by field. The same order holds for Implement and EquipImplement.
        SaveData.Box = new DriveBoxData();
        SetBoxData(Box);
        #endregion

        #region 유저 도구 데이터 
        SaveData.Implement = new DriveImplementData();
        SetImplementData(Implement);
        #endregion
        #region 유저 장착 도구 데이터 
        SaveData.EquipImplement = new DriveImplementData();
        SetEImplementData(EquipImplement);
        #endregion

        #region 유저 아이템 리스트 접속하기
        for (int i = 0; i < ItemList.Count; i++)
        {
            // iiData is the same object as ItemList[i], so SaveData.ItemList ends up holding the
            // live inventory entries rather than copies.
            SaveItemData iiData = ItemList[ i ];
            iiData.ID = ItemList[ i ].ID;
            iiData.Count = ItemList[ i ].Count;

            SaveData.ItemList.Add(iiData);

            // Mirrors the load rule: only the first ItemDataList.Count entries go into ItemDic,
            // and a duplicate ID makes Add throw.
            if(i < DataReader.Instance.ItemDataList.Count)
                SaveData.ItemDic.Add(iiData.ID, iiData);

        }
        #endregion

        #region 유저의 인벤 위치들
        for (int i = 0; i < RoomList.Count; i++)
        {
            // Each room gets a new SaveRoomData. Its Items list is the live list itself, while its
            // RoomBG list is new but holds the same RoomBGInfo objects.
            SaveRoomData RData = new SaveRoomData();

            RData.ID = RoomList[i].ID;
            RData.Own = RoomList[i].Own;
            RData.Items = RoomList[i].Items;

            RData.RoomBG = new List<RoomBGInfo>();
            for(int j = 0; j < RoomList[i].RoomBG.Count; j++)
            {
                RoomBGInfo info = RoomList[i].RoomBG[j];

                info.BGID = RoomList[i].RoomBG[j].BGID;

                RData.RoomBG.Add(info);
            }

            SaveData.RoomList.Add(RData);
        }
		#endregion

		#region 유저가 가지고 있는 승급 아이템 리스트
		// As with items, the promote item, event, extra item, cooldown, box level and box and tool
		// info lists below add the live objects, so SaveData shares them with the statics.
		for( int i = 0; i < PromoteItemList.Count; i++ )
		{
			SavePromoteItem PiData = PromoteItemList[ i ];
			PiData.ID = PromoteItemList[ i ].ID;
			PiData.Type = PromoteItemList[ i ].Type;
			PiData.Name = PromoteItemList[ i ].Name;

			SaveData.PromoteItemList.Add( PiData );
		}
		#endregion

		{
            // Attendance is copied field by field into the new snapshot's own SaveAttendance.
            SaveAttendance attendance = Attendance;
            
            SaveData.Attendance.Year = attendance.Year;
            SaveData.Attendance.Month = attendance.Month;
            SaveData.Attendance.Day = attendance.Day;
            SaveData.Attendance.DayNum = attendance.DayNum;
        }

        #region 유저가 가지고 있는 일꾼들
        SaveData.Job = new List<SaveJob>();
        for (int i = 0; i < Job.Count; i++)
        {
            SaveJob sjData = Job[i];

			// Tuning values are refreshed from DataReader before saving, the same fields
			// SetUserData refreshes. Since sjData is the live Job entry, this also changes the
			// static list.
			JobData jData = DataReader.Instance.GetJobData( sjData.ID );

			sjData.dTime = jData.dTime;
			sjData.MaxLevel = jData.MaxLevel;
			sjData.GetBox = jData.GetBox;
			sjData.GetMaxBox = jData.GetMaxBox;
			sjData.LevelUpBox = jData.LevelUpBox;
			sjData.BankBuyType = jData.BankBuyType;
			sjData.BankBuySum = jData.BankBuySum;
			
			SaveData.Job.Add( sjData );
        }

        #endregion

        #region 유저가 가지고 있는 미션 리스트
        for (int i = 0; i < Mission.Count; i++)
        {
            // Missions are copied through the MissionData constructor, as coupons and packages are
            // below, instead of being shared.
            MissionData mData = new MissionData(Mission[i]);
            
            SaveData.Mission.Add(mData);
        }
		#endregion

		#region 유저가 가지고 있는 이벤트 리스트
		for (int i = 0; i < EventBG.Count; i++)
        {
            SaveEventBG ebData = EventBG[i];
            ebData.ID = EventBG[i].ID;

            SaveData.EventBG.Add(ebData);
        }
        #endregion

		#region 유저가 가지고 있는 소모아이템 리스트
		for( int i = 0; i < EtcItem.Count; i++ )
		{
			SaveEtcItem eiData = EtcItem[ i ];
			eiData.ID = EtcItem[ i ].ID;
			eiData.Count = EtcItem[ i ].Count;
			eiData.Name = EtcItem[ i ].Name;

			SaveData.EtcItem.Add( eiData );
		}
		#endregion

		{
            SaveData.SoundKey = SoundKey;
            SaveData.EffectKey = EffectKey;
            SaveData.PushKey = PushKey;
            SaveData.OpenBoxCount = OpenBoxCount;
            SaveData.isReview = isReview;
        }
        
        #region 버프누적버튼 시간 데이터
        for (int i = 0; i < BuffTimeList.Count; i++)
        {
            SaveTime BData = BuffTimeList[i];
            BData.ClickCool = BuffTimeList[i].ClickCool;
            BData.ClickTime = BuffTimeList[i].ClickTime;

            SaveData.BuffTimeList.Add(BData);
        }
        #endregion

        #region 전광판 버튼 시간 데이터
        for (int i = 0; i < ResultTimeList.Count; i++)
        {
            SaveTime RData = ResultTimeList[i];
            RData.ClickCool = ResultTimeList[i].ClickCool;
            RData.ClickTime = ResultTimeList[i].ClickTime;

            SaveData.ResultTimeList.Add(RData);
        }
        #endregion

        #region 보관함 상태 타입
        for (int i = 0; i < bLevel.Count; i++)
        {
            SaveBoxLevel BData = bLevel[i];

            SaveData.bLevel.Add(BData);
        }
        #endregion

        #region 박스 정보 타입
        for (int i = 0; i < bInfoList.Count; i++)
        {
            SaveBoxInfo BData = bInfoList[i];
			BData.ID = bInfoList[ i ].ID;
			BData.Name = bInfoList[ i ].Name;
			BData.BuyCount = bInfoList[ i ].BuyCount;
			BData.OpenCount = bInfoList[ i ].OpenCount;

			SaveData.bInfoList.Add(BData);
        }
        #endregion

        #region 도구 정보 타입
        for (int i = 0; i < iInfoList.Count; i++)
        {
            SaveImplementInfo IData = iInfoList[i];
			IData.ID = iInfoList[ i ].ID;
			IData.Name = iInfoList[ i ].Name;
			IData.BuyCount = iInfoList[ i ].BuyCount;
			IData.UseCount = iInfoList[ i ].UseCount;

		  SaveData.iInfoList.Add(IData);
        }
        #endregion

        #region 사용한 쿠폰
        for (int i = 0; i < UseCouponList.Count; i++)
        {
            CouponData cData = new CouponData(UseCouponList[i]);
            
            SaveData.UseCouponList.Add(cData);
        }
        #endregion

        #region 상점목록
        for (int i = 0; i < BuyPackageList.Count; i++)
        {
            ShopData cData = new ShopData(BuyPackageList[i]);

            SaveData.BuyPackageList.Add(cData);
        }
        #endregion

        SaveData.Tutorial = Tutorial;
        SaveData.Story = Story;
        // MySpaceList is the same list object as the static one after this assignment.
        SaveData.MySpaceList = MySpaceList;
        SaveData.BGSelectIndex = BGSelectIndex;

		#region 쿨타임
		// After this assignment SaveData.GCool and the static GCool are the same object.
		SaveData.GCool = GCool;
		SaveData.GCool.GResultCool = GCool.GResultCool;
        SaveData.GCool.GBuffCool = GCool.GBuffCool;
		#endregion

		SaveData.UserLogInTime = UserLogInTime;
	}

    /// <summary>
    /// 판별 BoxData를 Save BoxData로
    /// </summary>
    /// <param name="Data"></param>
    public static void SetBoxData(BoxData Data)
    {
        // Copies each BoxData field into SaveData.Box, which must not be null. A field added to
        // both BoxData and DriveBoxData needs a line here.
        SaveData.Box.ID = Data.ID;
        SaveData.Box.Type = Data.Type;
        SaveData.Box.Name = Data.Name;
        SaveData.Box.Image = Data.Image;
        SaveData.Box.TouchCount = Data.TouchCount;
        SaveData.Box.TouchTime = Data.TouchTime;
        SaveData.Box.PerFail = Data.PerFail;
        SaveData.Box.MinGrade = Data.MinGrade;
        SaveData.Box.MaxGrade = Data.MaxGrade;
        SaveData.Box.Item_1 = Data.Item_1;
        SaveData.Box.Item_Grade_1 = Data.Item_Grade_1;
        SaveData.Box.Item_2 = Data.Item_2;
        SaveData.Box.Item_Grade_2 = Data.Item_Grade_2;
        SaveData.Box.Item_3 = Data.Item_3;
        SaveData.Box.Item_Grade_3 = Data.Item_Grade_3;
        SaveData.Box.Item_4 = Data.Item_4;
        SaveData.Box.Item_Grade_4 = Data.Item_Grade_4;
        SaveData.Box.Item_5 = Data.Item_5;
        SaveData.Box.Item_Grade_5 = Data.Item_Grade_5;
        SaveData.Box.GetBox = Data.GetBox;
        SaveData.Box.GoodsType = Data.GoodsType;
        SaveData.Box.Cost = Data.Cost;
    }
    /// <summary>
    /// 판별 ImplementData를 Save ImplementData로
    /// </summary>
    /// <param name="data_"></param>
    public static void SetImplementData(ImplementData data_)
    {
        // Fills only SaveData.Implement. SetEImplementData does the same copy for the equipped
        // tool.
        SaveData.Implement.ID = data_.ID;
        SaveData.Implement.Grade = data_.Grade;
        SaveData.Implement.Image = data_.Image;
        SaveData.Implement.Name = data_.Name;
        SaveData.Implement.TouchCount = data_.TouchCount;
        SaveData.Implement.UseCount = data_.UseCount;
        SaveData.Implement.Critical = data_.Critical;
        SaveData.Implement.Cost = data_.Cost;
    }
    public static void SetEImplementData(ImplementData data_)
    {
        // Same copy as SetImplementData, but into SaveData.EquipImplement, the slot SetUserData
        // loads EquipImplement from.
        SaveData.EquipImplement.ID = data_.ID;
        SaveData.EquipImplement.Grade = data_.Grade;
        SaveData.EquipImplement.Image = data_.Image;
        SaveData.EquipImplement.Name = data_.Name;
        SaveData.EquipImplement.TouchCount = data_.TouchCount;
        SaveData.EquipImplement.UseCount = data_.UseCount;
        SaveData.EquipImplement.Critical = data_.Critical;
        SaveData.EquipImplement.Cost = data_.Cost;
    }
}
