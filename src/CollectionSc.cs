/*
 * Collection (set) screen. Each time it is enabled, it slides up from below and rebuilds one row
 * per CollectionData. Each row shows the owned and required count of its up to five items, and a
 * reward button appears only when every count is met. The button opens PopupControl's collection
 * popup for that set. GetIndemnity then removes the required items, grants the reward, saves,
 * closes the popup and rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectionSc : MonoBehaviour {

	private static CollectionSc _Instance;
	public static CollectionSc Instance
	{
		get
		{
			if (_Instance == null)
				_Instance = FindObjectOfType(typeof(CollectionSc)) as CollectionSc;

			return _Instance;
		}
	}

	public GameObject CollectionWindow;
	public GameObject CollectionPrefab;
	public UIGrid CollectionGrid;

	/// <summary>
	/// Rows this screen created. They are kept so the next rebuild can destroy them first.
	/// </summary>
	List<GameObject> CollectionList = new List<GameObject>();

	void OnEnable()
	{
		MoveUpWindow();
		SetListInfo();
	}

	// 도감 세트 목록 (아이템 보유수 / 필요수)
	void SetListInfo()
	{
		// Old rows are destroyed before the rebuild; without this, each OnEnable would add a
		// duplicate set of rows.
		for (int i = 0; i < CollectionList.Count; i++)
			NGUITools.Destroy(CollectionList[i]);
		CollectionList.Clear();

		for (int i = 0; i < DataReader.Instance.CollectionDataList.Count; i++)
		{
			CollectionData data = DataReader.Instance.CollectionDataList[i];
			int[] item = ItemID(data);
			int[] count = ItemCount(data);
			// Starts true and only a short count clears it, so a set whose five item IDs are all 0
			// shows its button.
			bool complete = true;

			GameObject obj = NGUITools.AddChild(CollectionGrid.gameObject, CollectionPrefab);
			obj.SetActive(true);
			// The row is named after the set ID. RewardClick reads it back from the button's
			// parent, so Btn must stay a direct child of the row.
			obj.name = data.ID.ToString();

			for (int j = 0; j < 5; j++)
			{
				Transform slot = obj.transform.FindChild("Item_" + (j + 1));
				// An item ID of 0 marks an unused slot; it is hidden and skipped.
				slot.gameObject.SetActive(item[j] != 0);
				if (item[j] == 0)
					continue;

				ItemData itemData = DataReader.Instance.GetItemData(item[j]);
				int have = UserData.GetItem(item[j]).Count;

				slot.FindChild("ItemImg").GetComponent<UISprite>().spriteName = itemData.Image;
				slot.FindChild("Name").GetComponent<UILabel>().text = itemData.Name;
				slot.FindChild("Count").GetComponent<UILabel>().text = have + "/" + count[j];

				// For example, needing 3 of an item while owning 2 shows "2/3" and keeps the
				// reward button hidden.
				if (count[j] > have)
					complete = false;
			}

			// 세트 완성시 보상 버튼 활성화
			obj.transform.FindChild("Btn").gameObject.SetActive(complete);
			// The listener is set even when the button is hidden; it only fires once the button is
			// shown.
			UIEventListener.Get(obj.transform.FindChild("Btn").gameObject).onClick = RewardClick;

			CollectionList.Add(obj);
		}

		// The grid is repositioned once, after all rows are added.
		CollectionGrid.repositionNow = true;
		CollectionGrid.Reposition();
	}

	int[] ItemID(CollectionData data)
	{
		return new int[] { data.Item_1, data.Item_2, data.Item_3, data.Item_4, data.Item_5 };
	}

	int[] ItemCount(CollectionData data)
	{
		return new int[] { data.Item_1_Count, data.Item_2_Count, data.Item_3_Count, data.Item_4_Count, data.Item_5_Count };
	}

	void RewardClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.CollectionPopup(DataReader.Instance.GetCollectionData(int.Parse(obj.transform.parent.name)));
	}

	// 보상 지급 : 1 아이템, 2 코인, 3 하트석
	public void GetIndemnity(CollectionData data)
	{
		// The button that leads here is only shown when every count is met. Each used slot then
		// has its full required count removed.
		int[] item = ItemID(data);
		int[] count = ItemCount(data);

		for (int i = 0; i < 5; i++)
		{
			if (item[i] != 0)
				UserData.DeleteItem(item[i], count[i]);
		}

		if (data.RewardType == 1)
		{
			UserData.AddItem(data.Reward);
		}
		else if (data.RewardType == 2)
		{
			// Coin rewards also raise CumulativeCoin, which drives the background thresholds and
			// the coin leaderboard.
			UserData.Coin += data.Reward;
			UserData.CumulativeCoin += data.Reward;
		}
		else if (data.RewardType == 3)
		{
			UserData.Jewel += data.Reward;
		}

		// All four saves run whatever the reward type was.
		DataManager.SaveItemData(string.Empty);
		DataManager.SaveOwnBoxCount(string.Empty);
		DataManager.SaveCumulativeBoxCount(string.Empty);
		DataManager.SaveJewelCount(string.Empty);

		GameSceneScript.Instance.EquipCoin();
		PopupControl.Instance.PopupDestroy();

		// The rebuild runs after the popup closes, so counts and buttons reflect the removed
		// items.
		SetListInfo();
		GameSceneScript.Instance.CollectionComplete();
	}

	private void MoveUpWindow()
	{
		// The window starts 1200 units below and eases to the origin over 1.5 s. MenuControl waits
		// the same 1.5 s before turning the old window off.
		CollectionWindow.transform.localPosition = new Vector3(0, -1200, 0);

		Hashtable tween = new Hashtable();
		tween.Add("position", new Vector3(0, 0, 0));
		tween.Add("islocal", true);
		tween.Add("time", 1.5f);
		tween.Add("easetype", iTween.EaseType.easeInOutQuart);
		iTween.MoveTo(CollectionWindow, tween);
	}

	/// <summary>
	/// Mirror of MoveUpWindow: it slides from the origin back down to -1200 over 1.5 s.
	/// </summary>
	public void MoveDownWindow()
	{
		CollectionWindow.transform.localPosition = new Vector3(0, 0, 0);

		Hashtable tween = new Hashtable();
		tween.Add("position", new Vector3(0, -1200, 0));
		tween.Add("islocal", true);
		tween.Add("time", 1.5f);
		tween.Add("easetype", iTween.EaseType.easeInOutQuart);
		iTween.MoveTo(CollectionWindow, tween);
	}
}
