/*
 * Gathers the player's saved state from the static members of UserData into one MonoBehaviour:
 * currencies and counters, the current box and implements, the item, room, promote, job, mission,
 * box and shop lists, the sound keys, the timers, and the Tutorial and Story values. SetData does
 * all the work in one pass. Scalars are assigned directly, Box and the two implements are rebuilt
 * through constructors, rooms and box levels get new records, and jobs are refreshed from
 * DataReader's job table. ItemList and ItemDic are filled in the same loop, so the list and the ID
 * lookup hold the same entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DriveData : MonoBehaviour {

	public int 				Coin;
	public int 				CumulativeCoin;
	public int 				Jewel;
	public int				PromoteBoxIndex;
	/// <summary>
	/// Starts at 1, not 0, and keeps that value until SetData copies UserData.AutoLevel.
	/// </summary>
	public int 				AutoLevel = 1;
	public int				OpenBoxCount;
	public bool				isReview;

	/// <summary>
	/// Holds DateTime's default value until SetData assigns UserData.UserLogInTime.
	/// </summary>
	public DateTime 		UserLogInTime;

	public BoxData 			Box = new BoxData();
	public ImplementData 	Implement = new ImplementData();
	public ImplementData 	EquipImplement = new ImplementData();

	public List<UserData.SaveItemData>		ItemList = new List<UserData.SaveItemData>();
	/// <summary>
	/// Lookup by item ID over the same entries as ItemList; both are filled together in SetData.
	/// </summary>
	public Dictionary<int, UserData.SaveItemData>	ItemDic = new Dictionary<int, UserData.SaveItemData>();

	public List<UserData.SaveRoomData>	    RoomList = new List<UserData.SaveRoomData>();
	public List<UserData.SavePromoteItem>   PromoteItemList = new List<UserData.SavePromoteItem>();

	public  UserData.SaveAttendance 			Attendance = new UserData.SaveAttendance();
	public List<UserData.SaveJob> 				Job = new List<UserData.SaveJob>();
	public List<MissionData>		Mission = new List<MissionData>();

	public List<UserData.SaveEventBG>			EventBG = new List<UserData.SaveEventBG>();
	public List<UserData.SaveEtcItem>			EtcItem = new List<UserData.SaveEtcItem>();

	public int 				SoundKey = 1;
	public int 				EffectKey = 1;
	public int 				PushKey = 1;

	public List<UserData.SaveTime>		BuffTimeList = new List<UserData.SaveTime>();			// 버프
	public List<UserData.SaveTime>		ResultTimeList = new List<UserData.SaveTime>();			// 결과


	// 박스 한개
	public List<UserData.SaveBoxLevel>	bLevel = new List<UserData.SaveBoxLevel>();				// 박스
	public List<UserData.SaveBoxInfo>		bInfoList = new List<UserData.SaveBoxInfo>();					// 리스트

	public List<UserData.SaveImplementInfo>	iInfoList = new List<UserData.SaveImplementInfo>();

	public List<CouponData>		UseCouponList = new List<CouponData>();
	public List<ShopData>			BuyPackageList = new List<ShopData>();

	/// <summary>
	/// Stored as strings, starting at "0" until SetData assigns the saved values.
	/// </summary>
	public string			Tutorial = "0";
	public string			Story = "0";

	public UserData.SaveGCool		GCool = new UserData.SaveGCool();

	/// <summary>
	/// Copies everything in field order with no checks. Job is replaced with a new list, but every
	/// other list here is only appended to, so SetData expects empty lists. A second call on the
	/// same instance would double the entries, and ItemDic.Add would throw on IDs already present.
	/// </summary>
	public void SetData()
	{
		Coin			= UserData.Coin;
		CumulativeCoin 	= UserData.CumulativeCoin;
		Jewel 			= UserData.Jewel;
		PromoteBoxIndex = UserData.PromoteBoxIndex;
		AutoLevel		= UserData.AutoLevel;

		Box 			= new BoxData(UserData.Box);
		Implement 		= new ImplementData(UserData.Implement);
		EquipImplement 	= new ImplementData(UserData.EquipImplement);

		//==================================================================================================

		for(int i=0;i<UserData.ItemList.Count;++i)
		{
			UserData.SaveItemData	eData = UserData.ItemList[i];

			eData.ID	= UserData.ItemList[i].ID;
			eData.Count = UserData.ItemList[i].Count;

			ItemList.Add(eData);
			// Dictionary.Add throws ArgumentException if two saved items share an ID, so the saved
			// item list must have unique IDs.
			ItemDic.Add(eData.ID, eData);							// 딕셔너리 데이터도 추가..
		}

		for(int i=0;i<UserData.RoomList.Count;++i)
		{
			// Rooms are rebuilt as new records: ID, Own and Items are assigned, then each
			// background entry is appended to the new record's RoomBG.
			UserData.SaveRoomData roomData = new UserData.SaveRoomData();

			roomData.ID 				= UserData.RoomList[i].ID;
			roomData.Own				= UserData.RoomList[i].Own;
			roomData.Items				= UserData.RoomList[i].Items;

			for(int j=0;j<UserData.RoomList[i].RoomBG.Count;++j)
			{
				UserData.RoomBGInfo	eData = UserData.RoomList[i].RoomBG[j];

				eData.BGID 	= UserData.RoomList[i].RoomBG[j].BGID;

				roomData.RoomBG.Add(eData);
			}

			RoomList.Add(roomData);
		}
		
		for(int i=0;i<UserData.PromoteItemList.Count;++i)
		{
			UserData.SavePromoteItem	promoteItem = UserData.PromoteItemList[i];

			promoteItem.ID 				= UserData.PromoteItemList[i].ID;
			promoteItem.Type				= UserData.PromoteItemList[i].Type;
			promoteItem.Name				= UserData.PromoteItemList[i].Name;

			PromoteItemList.Add(promoteItem);
		}
		
		//==================================================================================================

		UserData.SaveAttendance	aAttendance = UserData.Attendance;
		// Attendance keeps its own object and takes the saved year, month, day and DayNum one
		// field at a time.
		Attendance.Year 	= aAttendance.Year;
		Attendance.Month 	= aAttendance.Month;
		Attendance.Day 		= aAttendance.Day;
		Attendance.DayNum	= aAttendance.DayNum;

		// Job is the only list replaced before filling, so any jobs already in it are dropped.
		Job = new List<UserData.SaveJob>();
		for(int i=0;i<UserData.Job.Count;++i)
		{
			UserData.SaveJob	eData = UserData.Job[i];
			// The job table entry for this ID supplies dTime, MaxLevel, the three box counts and
			// the two bank purchase fields, which overwrite those in the saved record; its other
			// fields are kept.
			JobData	eJob = DataReader.Instance.GetJobData(eData.ID);

			eData.dTime 		= eJob.dTime;
			eData.MaxLevel 		= eJob.MaxLevel;
			eData.GetBox 		= eJob.GetBox;
			eData.GetMaxBox 	= eJob.GetMaxBox;
			eData.LevelUpBox	= eJob.LevelUpBox;
			eData.BankBuyType 	= eJob.BankBuyType;
			eData.BankBuySum 	= eJob.BankBuySum;

			Job.Add(eData);
		}

		for(int i=0;i<UserData.Mission.Count;++i)
		{
			// The MissionData copy constructor shares OneDayMission and FeatMission with the
			// UserData entry rather than copying them, so changes made through either are seen by
			// both.
			MissionData eData = new MissionData(UserData.Mission[i]);
			Mission.Add(eData);
		}

		for(int i=0;i<UserData.EventBG.Count;++i)
		{
			UserData.SaveEventBG	eData = UserData.EventBG[i];

			eData.ID	= UserData.EventBG[i].ID;

			EventBG.Add(eData);
		}

		for(int i=0;i<UserData.EtcItem.Count;++i)
		{
			UserData.SaveEtcItem	eData = UserData.EtcItem[i];

			eData.ID	= UserData.EtcItem[i].ID;
			eData.Count	= UserData.EtcItem[i].Count;
			eData.Name	= UserData.EtcItem[i].Name;

			EtcItem.Add(eData);
		}

		SoundKey 	= UserData.SoundKey;
		EffectKey	= UserData.EffectKey;
		PushKey 	= UserData.PushKey;

		OpenBoxCount = UserData.OpenBoxCount;
		isReview = UserData.isReview;

		for(int i=0;i<UserData.BuffTimeList.Count;++i)
		{
			UserData.SaveTime	eData = UserData.BuffTimeList[i];

			eData.ClickCool 	= UserData.BuffTimeList[i].ClickCool;
			eData.ClickTime 	= UserData.BuffTimeList[i].ClickTime;

			BuffTimeList.Add(eData);
		}

		for(int i=0;i<UserData.ResultTimeList.Count;++i)
		{
			UserData.SaveTime	eData = UserData.ResultTimeList[i];

			eData.ClickCool 	= UserData.ResultTimeList[i].ClickCool;
			eData.ClickTime 	= UserData.ResultTimeList[i].ClickTime;

			ResultTimeList.Add(eData);
		}

		for(int i=0;i<UserData.bLevel.Count;++i)
		{
			// Box levels are rebuilt like rooms: new records with five fields assigned, and each
			// promote item slot appended to piSlot.
			UserData.SaveBoxLevel	eData = new UserData.SaveBoxLevel();

			eData.BoxType			= UserData.bLevel[i].BoxType;
			eData.BoxLevel 			= UserData.bLevel[i].BoxLevel;
			eData.BoxID 			= UserData.bLevel[i].BoxID;
			eData.TouchCount 		= UserData.bLevel[i].TouchCount;
			eData.GetItemState 		= UserData.bLevel[i].GetItemState;

			for(int j=0;j<UserData.bLevel[i].piSlot.Count;++j)
			{
				UserData.PromoteItemSlot	pData = UserData.bLevel[i].piSlot[j];

				pData.ID	= UserData.bLevel[i].piSlot[j].ID;
				pData.Type	= UserData.bLevel[i].piSlot[j].Type;
				pData.Name	= UserData.bLevel[i].piSlot[j].Name;

				eData.piSlot.Add(pData);
			}

			bLevel.Add(eData);
		}

		for(int i=0;i<UserData.bInfoList.Count;++i)
		{
			UserData.SaveBoxInfo	eData = UserData.bInfoList[i];

			eData.ID 		= UserData.bInfoList[i].ID;
			eData.Name 		= UserData.bInfoList[i].Name;
			eData.BuyCount 	= UserData.bInfoList[i].BuyCount;
			eData.OpenCount = UserData.bInfoList[i].OpenCount;

			bInfoList.Add(eData);
		}

		for(int i=0;i<UserData.iInfoList.Count;++i)
		{
			UserData.SaveImplementInfo	eData = UserData.iInfoList[i];

			eData.ID 		= UserData.iInfoList[i].ID;
			eData.Name 		= UserData.iInfoList[i].Name;
			eData.BuyCount 	= UserData.iInfoList[i].BuyCount;
			eData.UseCount 	= UserData.iInfoList[i].UseCount;

			iInfoList.Add(eData);
		}

		//----------------------------------------------------------

		for(int i=0;i<UserData.UseCouponList.Count;++i)
		{
			CouponData	eData = new CouponData(UserData.UseCouponList[i]);
			UseCouponList.Add(eData);
		}

		for(int i=0;i<UserData.BuyPackageList.Count;++i)
		{
			// ShopData's copy constructor builds a new object with every field copied, so later
			// changes here don't touch UserData's entries.
			ShopData	eData = new ShopData(UserData.BuyPackageList[i]);
			BuyPackageList.Add(eData);
		}

		Tutorial	= UserData.Tutorial;
		Story		= UserData.Story;
		
		GCool		= UserData.GCool;
		GCool.GResultCool	= UserData.GCool.GResultCool;
		GCool.GBuffCool		= UserData.GCool.GBuffCool;
		
		UserLogInTime	= UserData.UserLogInTime;
	}
}
