/*
 * Fills one item slot from an item ID: icon and name from DataReader, held count from UserData,
 * and a click routed to MySpaceManagerSc's SetInstallItem.
 */
using UnityEngine;

public class MySpaceItemPrefabSc : MonoBehaviour {


	public int ItemID;
	public UISprite Icon;
	public ItemData Item;
	public UIButtonMessage ItemBtn;
	public UISprite SelectSprite;
	public UILabel Count;
	public UILabel Name;

	public void SetItem(int _id)
	{
		ItemID = _id;

		Item = DataReader.Instance.GetItemData(_id);
		Icon.spriteName = Item.Image;

		Count.text = UserData.GetItem(ItemID).Count.ToString();
		Name.text = DataReader.Instance.GetItemData(ItemID).Name;
		ItemBtn.target = MySpaceManagerSc.Instance.gameObject;
		ItemBtn.functionName = "SetInstallItem";
	}
}
