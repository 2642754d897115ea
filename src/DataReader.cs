/*
 * Reads every static game table from one binary TextAsset and keeps each table as a public list on
 * a lazily created shared instance. SetData first clears the lists through Init. It then reads
 * eighteen sections back to back from a single BinaryReader, each a count followed by that many
 * fixed-shape records, so the section order and field order here must match the file exactly.
 * While reading rooms and items it also appends default ownership and count records to UserData's
 * lists. The Get methods scan the filled lists and return the first match or null, so they find
 * nothing until SetData has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;



using UnityEngine;

/// <summary>
/// Every table lives only in these lists and there is no index by id, so each lookup costs one pass
/// over its list.
/// </summary>
public class DataReader
{
    /// <summary>
    /// Init assigns brand-new lists to all of these fields, so code that kept a reference to an
    /// earlier list still sees the old contents after SetData reloads.
    /// </summary>
    public List<BGData> BGDataList;
    public List<BoxData> BoxDataList;
    public List<ShopData> ShopDataList;
    public List<RoomData> RoomDataList;
    public List<ItemData> ItemDataList;
    public List<ImplementData> ImplementDataList;
    public List<CollectionData> CollectionDataList;
    public List<AutoData> AutoDataList;
    public List<BoxLevelData> BoxLevelDataList;
    public List<PromoteBoxData> PromoteBoxDataList;
    public List<PromoteItemData> PromoteItemDataList;
    public List<GachaData> GachaDataList;
    public List<AttendanceData> AttendanceDataList;
    public List<JobData> JobDataList;
    /// <summary>
    /// One-day and feat missions come from a single mission section in the file, and their
    /// mission_type value, 1 or 2, decides which of these two lists each record goes into.
    /// </summary>
    public List<MissionData.ONE_DAY_MISSION> OneDayMissionDataList;
	public List<MissionData.FEAT_MISSION> FeatMissionDataList;
    public List<CouponData> CouponDataList;
    public List<ShopEtcData> ShopEtcDataList;
    public List<MySpaceData> MySpaceDataList;

    #region Singleton

    /// <summary>
    /// Because Init runs here, the lists are never null, though they stay empty until SetData runs;
    /// the constructor is public, so other instances can be made besides the shared one, and each
    /// holds its own tables.
    /// </summary>
    public DataReader()
    {
        Init();
    }

    private static DataReader _Instance = null;
    /// <summary>
    /// Creates the shared instance on first access; that instance holds empty lists until something
    /// calls SetData on it.
    /// </summary>
    public static DataReader Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new DataReader();
            }
            return _Instance;
        }
    }


    /// <summary>
    /// Replaces every table list with a new empty one. It touches only this object's lists, not
    /// UserData.RoomList or UserData.ItemList, which SetData appends to.
    /// </summary>
    public void Init()
    {
        BGDataList = new List<BGData>();

        BoxDataList = new List<BoxData>();

        ShopDataList = new List<ShopData>();

        RoomDataList = new List<RoomData>();

        ItemDataList = new List<ItemData>();

        ImplementDataList = new List<ImplementData>();

        CollectionDataList = new List<CollectionData>();

        AutoDataList = new List<AutoData>();

        BoxLevelDataList = new List<BoxLevelData>();
        
        PromoteBoxDataList = new List<PromoteBoxData>();

        PromoteItemDataList = new List<PromoteItemData>();
        
        GachaDataList = new List<GachaData>();
        
        AttendanceDataList = new List<AttendanceData>();

        JobDataList = new List<JobData>();

        OneDayMissionDataList = new List<MissionData.ONE_DAY_MISSION>();

        FeatMissionDataList = new List<MissionData.FEAT_MISSION>();
		
        CouponDataList = new List<CouponData>();

        ShopEtcDataList = new List<ShopEtcData>();

        MySpaceDataList = new List<MySpaceData>();
	}


    #endregion


    /// <summary>
    /// Every value, numeric or not, is stored as a length-prefixed BinaryReader string, and numbers
    /// are parsed from that text. A value that isn't a valid number makes Convert throw
    /// FormatException and ends the load partway, leaving earlier tables filled and later ones
    /// empty. Nothing checks for bytes left over after the last section.
    /// </summary>
    public void SetData()
    {
        // Clearing first means a repeat call rebuilds the tables instead of appending a second
        // copy of every record to them.
        Init();

        // The asset must exist at Resources/XMLData/data and load as a TextAsset; otherwise the
        // as-cast yields null and reading t.bytes throws.
        TextAsset t = Resources.Load("XMLData/data") as TextAsset;

        // The reader works over the asset's byte array in memory, so every later read comes from
        // that array.
        MemoryStream Stream = new MemoryStream(t.bytes);
        System.IO.BinaryReader br = new System.IO.BinaryReader(Stream);

        // Each section begins with its record count as a string; a count of zero or less skips the
        // loop, and the next string read is then the following section's count.
        int Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            BoxData B = new BoxData();

            // Every box record is twenty-three strings in this order, so adding or dropping one
            // field here would shift every later read in the file.
            B.ID = Convert.ToInt32(br.ReadString());
            B.Type = Convert.ToInt32(br.ReadString());
            B.Sort = Convert.ToInt32(br.ReadString());
            B.Name = br.ReadString();
            B.Image = br.ReadString();
            B.TouchCount = Convert.ToInt32(br.ReadString());
            B.TouchTime = Convert.ToInt32(br.ReadString());
            B.PerFail = Convert.ToInt32(br.ReadString());
            B.MinGrade = Convert.ToInt32(br.ReadString());
            B.MaxGrade = Convert.ToInt32(br.ReadString());

            // 박스 안에 아이템
            B.Item_1 = Convert.ToInt32(br.ReadString());
            // Each item slot is a pair read in item-then-grade order, and all five pairs are
            // always read whatever their values.
            B.Item_Grade_1 = Convert.ToInt32(br.ReadString());

            B.Item_2 = Convert.ToInt32(br.ReadString());
            B.Item_Grade_2 = Convert.ToInt32(br.ReadString());

            B.Item_3 = Convert.ToInt32(br.ReadString());
            B.Item_Grade_3 = Convert.ToInt32(br.ReadString());

            B.Item_4 = Convert.ToInt32(br.ReadString());
            B.Item_Grade_4 = Convert.ToInt32(br.ReadString());

            B.Item_5 = Convert.ToInt32(br.ReadString());
            B.Item_Grade_5 = Convert.ToInt32(br.ReadString());

            B.GetBox = Convert.ToInt32(br.ReadString());
            B.GoodsType = Convert.ToInt32(br.ReadString());
            B.Cost = Convert.ToInt32(br.ReadString());

            BoxDataList.Add(B);
        }

        // ImplementData records, eight strings each, from ID through Cost.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            ImplementData I = new ImplementData();

            I.ID = Convert.ToInt32(br.ReadString());
            I.Grade = Convert.ToInt32(br.ReadString());
            I.Image = br.ReadString();
            I.Name = br.ReadString();

            I.TouchCount = Convert.ToInt32(br.ReadString());
            I.UseCount = Convert.ToInt32(br.ReadString());
            I.Critical = Convert.ToInt32(br.ReadString());

            I.Cost = Convert.ToInt32(br.ReadString());

            ImplementDataList.Add(I);
        }


        // BGData records, five strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            BGData B = new BGData();

            B.ID = Convert.ToInt32(br.ReadString());
            B.Type = Convert.ToInt32(br.ReadString());
            B.Name = br.ReadString();
            B.Image = br.ReadString();
            B.BoxCount = Convert.ToInt32(br.ReadString());

            BGDataList.Add(B);
        }


        // Room records, four strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            RoomData Room = new RoomData();

            Room.ID = Convert.ToInt32(br.ReadString());
            Room.Image = br.ReadString();
            Room.GoodsType = Convert.ToInt32(br.ReadString());
            Room.Cost = Convert.ToInt32(br.ReadString());

            RoomDataList.Add(Room);

            // Each room read also gets a matching UserData record marked not owned, appended in
            // the same order as RoomDataList; a file listing rooms 1, 2 and 3 adds three entries
            // with Own false.
            UserData.SaveRoomData RS = new UserData.SaveRoomData();
            RS.ID = Room.ID;
            RS.Own = false;
            UserData.RoomList.Add(RS);
        }


        // Item records, eight strings each, with Name and Image read between the numeric fields.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            ItemData Item = new ItemData();

            Item.ID = Convert.ToInt32(br.ReadString());
            Item.Type = Convert.ToInt32(br.ReadString());
            Item.CollectionIndex = Convert.ToInt32(br.ReadString());
            Item.Grade = Convert.ToInt32(br.ReadString());
            Item.Name = br.ReadString();
            Item.Image = br.ReadString();
            Item.Cost = Convert.ToInt32(br.ReadString());
            Item.CFCost = Convert.ToInt32(br.ReadString());

            ItemDataList.Add(Item);

            // Seeds a zero-count record for each item, appended to UserData.ItemList in file
            // order, so the player list gains one entry per item on every call.
            UserData.SaveItemData SI = new UserData.SaveItemData();

            SI.ID = Item.ID;
            SI.Count = 0;
            UserData.ItemList.Add(SI);
        }


        // Shop records, ten strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            ShopData S = new ShopData();

            S.ID = Convert.ToInt32(br.ReadString());
            S.Type = Convert.ToInt32(br.ReadString());
            S.BuyState = Convert.ToInt32(br.ReadString());
            S.Name = br.ReadString();
            S.Cost = Convert.ToInt32(br.ReadString());
            S.GetGoods = Convert.ToInt32(br.ReadString());
            S.Percent = Convert.ToInt32(br.ReadString());
            S.BonusItemName = br.ReadString();
            // BonusItemID is kept as raw text and not parsed, so a non-numeric value here does not
            // stop the load.
            S.BonusItemID = br.ReadString();
            S.Image = br.ReadString();

            ShopDataList.Add(S);

           
        }

        // Collection records, thirteen strings each: ID, five item and count pairs, then
        // RewardType and Reward.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            CollectionData C = new CollectionData();

            C.ID = Convert.ToInt32(br.ReadString());

            // All five pairs are always read in item-then-count order, even when a slot holds
            // zeros.
            C.Item_1 = Convert.ToInt32(br.ReadString());
            C.Item_1_Count = Convert.ToInt32(br.ReadString());

            C.Item_2 = Convert.ToInt32(br.ReadString());
            C.Item_2_Count = Convert.ToInt32(br.ReadString());
            
            C.Item_3 = Convert.ToInt32(br.ReadString());
            C.Item_3_Count = Convert.ToInt32(br.ReadString());
            
            C.Item_4 = Convert.ToInt32(br.ReadString());
            C.Item_4_Count = Convert.ToInt32(br.ReadString());
            
            C.Item_5 = Convert.ToInt32(br.ReadString());
            C.Item_5_Count = Convert.ToInt32(br.ReadString());
            
            C.RewardType = Convert.ToInt32(br.ReadString());
            C.Reward = Convert.ToInt32(br.ReadString());

            CollectionDataList.Add(C);

        }

        // AutoData records, eight strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            AutoData A = new AutoData();

            A.ID = Convert.ToInt32(br.ReadString());
            A.Level = Convert.ToInt32(br.ReadString());
            A.MaxLevel = Convert.ToInt32(br.ReadString());
            A.TouchCount = Convert.ToInt32(br.ReadString());
            // TouchTime and TouchSpeed are parsed as floats with Convert.ToSingle, with a dot as the
            // decimal separator whatever the device's culture.
            A.TouchTime = Convert.ToSingle(br.ReadString(), CultureInfo.InvariantCulture);
            A.TouchSpeed = Convert.ToSingle(br.ReadString(), CultureInfo.InvariantCulture);
            A.UpgradeCost = Convert.ToInt32(br.ReadString());
            A.UseCost = Convert.ToInt32(br.ReadString());

            AutoDataList.Add(A);

        }

        // BoxLevelData records, eleven strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            BoxLevelData B = new BoxLevelData();
            B.ID = Convert.ToInt32(br.ReadString());
            B.BoxLevel = Convert.ToInt32(br.ReadString());
            B.BoxType = Convert.ToInt32(br.ReadString());

            B.BoxID = Convert.ToInt32(br.ReadString());
            B.TouchCount = Convert.ToInt32(br.ReadString());
            // BoxTouchCount, WeaponTouchCount and FeverCritical are floats, parsed with the same
            // invariant culture as the auto section.
            B.BoxTouchCount = Convert.ToSingle(br.ReadString(), CultureInfo.InvariantCulture);
            B.WeaponTouchCount = Convert.ToSingle(br.ReadString(), CultureInfo.InvariantCulture);
            B.FeverCritical = Convert.ToSingle(br.ReadString(), CultureInfo.InvariantCulture);
            B.ItemType = Convert.ToInt32(br.ReadString());
            B.ItemIndex = Convert.ToInt32(br.ReadString());
            B.Cost = Convert.ToInt32(br.ReadString());

            BoxLevelDataList.Add(B);

        }

        // PromoteBoxData records, six strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            PromoteBoxData P = new PromoteBoxData();

            P.ID = Convert.ToInt32(br.ReadString());
            P.BoxID = Convert.ToInt32(br.ReadString());
            P.BoxName = br.ReadString();
            P.BoxImage = br.ReadString();
            P.Explain = br.ReadString();
            P.BuyPrice = Convert.ToInt32(br.ReadString());

            PromoteBoxDataList.Add(P);
        }

        // PromoteItemData records, four strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            PromoteItemData P = new PromoteItemData();

            P.ID = Convert.ToInt32(br.ReadString());
            P.Type = Convert.ToInt32(br.ReadString());
            P.Name = br.ReadString();
            P.Image = br.ReadString();

            PromoteItemDataList.Add(P);
        }

        // Gacha records are ID and TYPE followed by exactly five entries of type, index and
        // probability, seventeen strings in all.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            GachaData G = new GachaData();

            G.ID = Convert.ToInt32(br.ReadString());
            G.TYPE = Convert.ToInt32(br.ReadString());

            // Each entry is built from three strings and appended to G.item in file order, so
            // item[0] is the first slot; the probabilities are stored as read, and nothing here
            // checks their sum or rejects a zero.
            GachaData.ITEM item = new GachaData.ITEM();

            item.type = Convert.ToInt32(br.ReadString());
            item.index = Convert.ToInt32(br.ReadString());
            item.probability = Convert.ToInt32(br.ReadString());

            G.item.Add(item);

            item = new GachaData.ITEM();

            item.type = Convert.ToInt32(br.ReadString());
            item.index = Convert.ToInt32(br.ReadString());
            item.probability = Convert.ToInt32(br.ReadString());

            G.item.Add(item);

            item = new GachaData.ITEM();

            item.type = Convert.ToInt32(br.ReadString());
            item.index = Convert.ToInt32(br.ReadString());
            item.probability = Convert.ToInt32(br.ReadString());

            G.item.Add(item);

            item = new GachaData.ITEM();

            item.type = Convert.ToInt32(br.ReadString());
            item.index = Convert.ToInt32(br.ReadString());
            item.probability = Convert.ToInt32(br.ReadString());

            G.item.Add(item);

            item = new GachaData.ITEM();

            item.type = Convert.ToInt32(br.ReadString());
            item.index = Convert.ToInt32(br.ReadString());
            item.probability = Convert.ToInt32(br.ReadString());

            G.item.Add(item);

            GachaDataList.Add(G);
        }

        // Attendance records, four strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            AttendanceData A = new AttendanceData();

            A.ID = Convert.ToInt32(br.ReadString());
            A.Day = Convert.ToInt32(br.ReadString());
            A.ItemType = Convert.ToInt32(br.ReadString());
            A.ItemIndex = Convert.ToInt32(br.ReadString());

            AttendanceDataList.Add(A);

        }

        // Job records, seventeen strings each, with NickName and Image in the middle and Explain
        // and Warning last.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            JobData J = new JobData();

            J.ID = Convert.ToInt32(br.ReadString());
            J.Class = Convert.ToInt32(br.ReadString());
            J.Level = Convert.ToInt32(br.ReadString());
            J.MaxLevel = Convert.ToInt32(br.ReadString());
            J.NickName = br.ReadString();
            J.Image = br.ReadString();
            J.dTime = Convert.ToInt32(br.ReadString());
            J.BoxID = Convert.ToInt32(br.ReadString());
            J.GetBox = Convert.ToInt32(br.ReadString());
            J.GetMaxBox = Convert.ToInt32(br.ReadString());
            J.LevelUpBox = Convert.ToInt32(br.ReadString());
            J.BuyType = Convert.ToInt32(br.ReadString());
            J.BuySum = Convert.ToInt32(br.ReadString());
            J.BankBuyType = Convert.ToInt32(br.ReadString());
            J.BankBuySum = Convert.ToInt32(br.ReadString());
            J.Explain = br.ReadString();
            J.Warning = br.ReadString();

            JobDataList.Add(J);

        }

        // One count covers both mission kinds, and each record starts with the same five header
        // strings before its kind is known.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            // The header goes into locals first because mission_type, read second, decides which
            // object receives it.
            Int32 mission_id = Convert.ToInt32(br.ReadString());
            Int32 mission_type = Convert.ToInt32(br.ReadString());
            Int32 operator_type = Convert.ToInt32(br.ReadString());
            string mission_explain = br.ReadString();
            Int32 data_id = Convert.ToInt32(br.ReadString());

            // Both mission objects are created for every record, but at most one is filled and
            // kept.
            MissionData.ONE_DAY_MISSION oneDayMission = new MissionData.ONE_DAY_MISSION();
            MissionData.FEAT_MISSION featMission = new MissionData.FEAT_MISSION();
            MissionData.INDEMNIFY indemnify = new MissionData.INDEMNIFY();

            // mission_type 1 goes to the one-day list and 2 to the feat list; a record with any
            // other value is added to neither list.
            if (mission_type == 1)
            {
                oneDayMission.ID = mission_id;
                oneDayMission.Category = mission_type;
                oneDayMission.Type = operator_type;
                oneDayMission.Explain = mission_explain;
                oneDayMission.DataID = data_id;

                indemnify = new MissionData.INDEMNIFY();
                // Every reward slot is read as three strings, clear count, type and amount,
                // whether or not the slot is kept.
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                // A slot whose clear count is zero is read but dropped, so Indemnify holds zero to
                // five entries; clear counts 3, 7, 0, 0, 0 give two entries, in that order.
                if (indemnify.ClearCount != 0)
                {
                    oneDayMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    oneDayMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    oneDayMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    oneDayMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    oneDayMission.Indemnify.Add(indemnify);
                }

                OneDayMissionDataList.Add(oneDayMission);
            }
            else if (mission_type == 2)
            {

                // Feat missions use the same layout as one-day missions: the header plus five
                // three-string reward slots, with empty slots dropped the same way.
                featMission.ID = mission_id;
                featMission.Category = mission_type;
                featMission.Type = operator_type;
                featMission.Explain = mission_explain;
                featMission.DataID = data_id;

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    featMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    featMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    featMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    featMission.Indemnify.Add(indemnify);
                }

                indemnify = new MissionData.INDEMNIFY();
                indemnify.ClearCount = Convert.ToInt32(br.ReadString());
                indemnify.Type = Convert.ToInt32(br.ReadString());
                indemnify.GetNum = Convert.ToInt32(br.ReadString());
                if (indemnify.ClearCount != 0)
                {
                    featMission.Indemnify.Add(indemnify);
                }

                FeatMissionDataList.Add(featMission);
            }
        }

        // Coupon records, four strings each; Code stays text because GetCouponData matches on it.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            CouponData C = new CouponData();

            C.ID = Convert.ToInt32(br.ReadString());
            C.Code = br.ReadString();
            C.GetItemType = Convert.ToInt32(br.ReadString());
            C.GetItemID = Convert.ToInt32(br.ReadString());

            CouponDataList.Add(C);
        }

        // ShopEtcData records, five strings each.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            ShopEtcData E = new ShopEtcData();

            E.ID = Convert.ToInt32(br.ReadString());
            E.Name = br.ReadString();
            E.Explain = br.ReadString();
            E.Image = br.ReadString();
            E.Cost = Convert.ToInt32(br.ReadString());

            ShopEtcDataList.Add(E);

        }

        // MySpaceData records are five header strings, five item slots of id and count, then five
        // more numbers, twenty strings in all.
        Count = Convert.ToInt32(br.ReadString());

        for (int i = 0; i < Count; ++i)
        {
            MySpaceData M = new MySpaceData();

            M.ID = Convert.ToInt32(br.ReadString());
            M.Type = Convert.ToInt32(br.ReadString());
            M.Name = br.ReadString();
            M.Image = br.ReadString();
            M.Phase = Convert.ToInt32(br.ReadString());

            // Unlike mission rewards, these slots are kept even when their values are zero, so
            // item always gains exactly five entries per record.
            MySpaceData.Item I = new MySpaceData.Item();

            I.Item_ID = Convert.ToInt32(br.ReadString());
            I.Item_Count = Convert.ToInt32(br.ReadString());

            M.item.Add(I);

            I = new MySpaceData.Item();

            I.Item_ID = Convert.ToInt32(br.ReadString());
            I.Item_Count = Convert.ToInt32(br.ReadString());

            M.item.Add(I);
            
            I = new MySpaceData.Item();

            I.Item_ID = Convert.ToInt32(br.ReadString());
            I.Item_Count = Convert.ToInt32(br.ReadString());

            M.item.Add(I);
            
            I = new MySpaceData.Item();

            I.Item_ID = Convert.ToInt32(br.ReadString());
            I.Item_Count = Convert.ToInt32(br.ReadString());

            M.item.Add(I);

            I = new MySpaceData.Item();

            I.Item_ID = Convert.ToInt32(br.ReadString());
            I.Item_Count = Convert.ToInt32(br.ReadString());

            M.item.Add(I);

            // These five values follow the item slots in the file, so they must be read only after
            // all five slots.
            M.EquipCount = Convert.ToInt32(br.ReadString());
            M.EquipItemCount = Convert.ToInt32(br.ReadString());
            M.BuildPrice = Convert.ToInt32(br.ReadString());
            M.CollectCompletePrice = Convert.ToInt32(br.ReadString());
            M.BuildCompletePrice = Convert.ToInt32(br.ReadString());

            MySpaceDataList.Add(M);
            

        }





    }
    
    /// <summary>
    /// Scans in list order; with duplicate ids the first record read wins, and an unknown id or a
    /// call before SetData returns null, so callers must check the result.
    /// </summary>
    public BoxData GetBoxData(int ID)
    {
        for (int i = 0; i < BoxDataList.Count; i++)
        {
            if (BoxDataList[i].ID == ID)
            {
                return BoxDataList[i];
            }
        }
        return null;
    }

    public ImplementData GetImplementData(int ID)
    {
        for (int i = 0; i < ImplementDataList.Count; i++)
        {
            if (ImplementDataList[i].ID == ID)
            {
                return ImplementDataList[i];
            }
        }
        return null;
    }

    public BGData GetBGData(int ID)
    {
        for (int i = 0; i < BGDataList.Count; i++)
        {
            if (BGDataList[i].ID == ID)
            {
                return BGDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// RoomDataList and UserData.RoomList are filled in the same order, but this matches by ID and
    /// never uses a record's position.
    /// </summary>
    public RoomData GetRoomData(int ID)
    {
        for (int i = 0; i < RoomDataList.Count; i++)
        {
            if (RoomDataList[i].ID == ID)
            {
                return RoomDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by ID alone, so an item's position in UserData.ItemList plays no part here.
    /// </summary>
    public ItemData GetItemData(int ID)
    {
        for (int i = 0; i < ItemDataList.Count; i++)
        {
            if (ItemDataList[i].ID == ID)
            {
                return ItemDataList[i];
            }
        }
        return null;
    }

    public ShopData GetShopData(int ID)
    {
        for (int i = 0; i < ShopDataList.Count; i++)
        {
            if (ShopDataList[i].ID == ID)
            {
                return ShopDataList[i];
            }
        }
        return null;
    }

    public CollectionData GetCollectionData(int ID)
    {
        for (int i = 0; i < CollectionDataList.Count; i++)
        {
            if (CollectionDataList[i].ID == ID)
            {
                return CollectionDataList[i];
            }
        }
        return null;
    }

    public AutoData GetAutoData(int ID)
    {
        for (int i = 0; i < AutoDataList.Count; i++)
        {
            if (AutoDataList[i].ID == ID)
            {
                return AutoDataList[i];
            }
        }
        return null;
    }

	/// <summary>
	/// Matches on Level rather than ID; if several auto records share a level, the first in file
	/// order is returned.
	/// </summary>
	public AutoData GetAutoLevelData(int Level)
	{
		for (int i = 0; i < AutoDataList.Count; i++)
        {
            if (AutoDataList[i].Level == Level)
            {
                return AutoDataList[i];
            }
        }
        return null;
	}
	
	/// <summary>
	/// Both BoxID and BoxLevel must match; for BoxLevel 3 and BoxID 10 it returns the first record
	/// holding exactly those two values, and BoxType is not compared.
	/// </summary>
	public BoxLevelData GetBoxLevelData(int BoxLevel, int BoxID)
	{
		for (int i = 0; i < BoxLevelDataList.Count; i++)
        {
            if (BoxLevelDataList[i].BoxID == BoxID && BoxLevelDataList[i].BoxLevel == BoxLevel)
            {
                return BoxLevelDataList[i];
            }
        }
        return null;
	}

    public PromoteBoxData GetPromoteBoxData(int ID)
    {
        for (int i = 0; i < PromoteBoxDataList.Count; i++)
        {
            if (PromoteBoxDataList[i].ID == ID)
            {
                return PromoteBoxDataList[i];
            }
        }
        return null;
    }

    public PromoteItemData GetPromoteItemData(int ID)
    {
        for (int i = 0; i < PromoteItemDataList.Count; i++)
        {
            if (PromoteItemDataList[i].ID == ID)
            {
                return PromoteItemDataList[i];
            }
        }
        return null;
    }
	
	public JobData GetJobData(int ID)
	{
		for (int i = 0; i < JobDataList.Count; i++)
        {
            if (JobDataList[i].ID == ID)
            {
                return JobDataList[i];
            }
        }
        return null;
	}

    public ShopEtcData GetEtcItemData(int ID)
    {
        for (int i = 0; i < ShopEtcDataList.Count; i++)
        {
            if (ShopEtcDataList[i].ID == ID)
            {
                return ShopEtcDataList[i];
            }
        }
        return null;
    }

    public MySpaceData GetMySpaceData(int ID)
    {
        for (int i = 0; i < MySpaceDataList.Count; i++)
        {
            if (MySpaceDataList[i].ID == ID)
            {
                return MySpaceDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Compares codes with string ==, which is ordinal and case-sensitive, so ABC and abc are
    /// different coupons and surrounding spaces must match too; a null Code finds nothing, since
    /// every stored code came from ReadString.
    /// </summary>
    public CouponData GetCouponData(string Code)
    {
        for (int i = 0; i < CouponDataList.Count; i++)
        {
            if (CouponDataList[i].Code == Code)
            {
                return CouponDataList[i];
            }
        }
        return null;
    }
}
