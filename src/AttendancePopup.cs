/*
 * Seven-day attendance sheet. SetInfo fills each day slot from the entry at the same position in
 * DataReader's attendance list. SetReward gives each slot its reward image and name, and days up
 * to the user's current day number get a check mark. With type 1, SetInfo also pays today's reward
 * through GetReward. Awake publishes the component as the static Instance, and Start points the OK
 * button at PopupControl's PopupDestroy.
 */
using UnityEngine;

public class AttendancePopup : MonoBehaviour {

	public static AttendancePopup Instance;

	/// <summary>
	/// Slot i is filled from AttendanceDataList[i], so that list needs at least as many entries as
	/// this array.
	/// </summary>
	public GameObject[] Day = new GameObject[7];
	public UIButtonMessage OKBtn;

	void Awake () {
		Instance = this;
	}

	void Start () {
		// The UIButtonMessage sends "PopupDestroy" to the PopupControl object, so OK closes the
		// popup without a handler here.
		OKBtn.target = PopupControl.Instance.gameObject;
		OKBtn.functionName = "PopupDestroy";
	}

	// 1 : 출석 체크 및 보상 지급, 2 : 출석부 보기
	public void SetInfo(int type)
	{
		int today = UserData.Attendance.DayNum;

		for (int i = 0; i < Day.Length; i++)
		{
			AttendanceData data = DataReader.Instance.AttendanceDataList[i];

			Day[i].transform.FindChild("DayLabel").GetComponent<UILabel>().text = data.Day + "일";
			SetReward(Day[i], data);
			Day[i].transform.FindChild("Check").gameObject.SetActive(data.Day <= today);

			// Only the entry whose Day equals the user's day number pays out. If no entry matches,
			// type 1 just shows the sheet.
			if (type == 1 && data.Day == today)
				GetReward(data);
		}
	}

	// 2 : 하트석(ShopData), 3 : 이벤트 배경(BGData), 4 : 승급 아이템(PromoteItemData)
	void SetReward(GameObject obj, AttendanceData data)
	{
		// The slot needs child objects named ItemImg and ItemName; any other reward type leaves
		// them as they were.
		UISprite img = obj.transform.FindChild("ItemImg").GetComponent<UISprite>();
		UILabel label = obj.transform.FindChild("ItemName").GetComponent<UILabel>();

		if (data.ItemType == 2) {
			ShopData _data = DataReader.Instance.GetShopData(data.ItemIndex);
			img.spriteName = _data.Image;
			label.text = _data.Name;
		} else if (data.ItemType == 3) {
			BGData _data = DataReader.Instance.GetBGData(data.ItemIndex);
			img.spriteName = _data.Image;
			label.text = _data.Name;
		} else if (data.ItemType == 4) {
			PromoteItemData _data = DataReader.Instance.GetPromoteItemData(data.ItemIndex);
			img.spriteName = _data.Image;
			label.text = _data.Name;
		}
	}

	/// <summary>
	/// Type 2 adds the shop entry's GetGoods to jewels, saves them and refreshes the coin display.
	/// Type 3 saves the event background and re-applies the scene background. Type 4 hands the
	/// index to DataManager.GetPromoteItem.
	/// </summary>
	void GetReward(AttendanceData data)
	{
		if (data.ItemType == 2) {
			UserData.Jewel += DataReader.Instance.GetShopData(data.ItemIndex).GetGoods;
			DataManager.SaveJewelCount(string.Empty);
			GameSceneScript.Instance.EquipCoin();
		} else if (data.ItemType == 3) {
			DataManager.SaveEventBG(data.ItemIndex);
			BackgroundSc.Instance.SetBackGround();
		} else if (data.ItemType == 4) {
			DataManager.GetPromoteItem(data.ItemIndex);
		}
	}
}
