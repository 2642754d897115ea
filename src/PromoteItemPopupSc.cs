/*
 * Shows the promote item that the box at UserData.PromoteBoxIndex yields, with its sprite and
 * name, and closes through PopupControl when OK is clicked.
 */
using UnityEngine;

/// <summary>
/// 대성박스에서 나온 승급작 아이템 팝업!
/// </summary>
public class PromoteItemPopupSc : MonoBehaviour {

	public UISprite Image;
	public UILabel Name;
	public GameObject OkBtn;
	
	void Start () {
		SetInfo();
	}
	
	void Update () {
	
	}

	void SetInfo()
	{
		// The box's level and ID select its BoxLevelData, and that record's ItemIndex then selects
		// the promote item that is shown.
		BoxLevelData mBoxData = DataReader.Instance.GetBoxLevelData(UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel, UserData.bLevel[UserData.PromoteBoxIndex].BoxID);
		PromoteItemData mPromoteData = DataReader.Instance.GetPromoteItemData(mBoxData.ItemIndex);

		Image.spriteName = mPromoteData.Image;
		Name.text = mPromoteData.Name;
		UIEventListener.Get(OkBtn).onClick = OkBtnClick;
	}

	void OkBtnClick(GameObject obj)
	{
		PopupControl.Instance.PopupDestroy();
	}
}
