using UnityEngine;

public class MySpaceTileSc : MonoBehaviour {

	public int FrameID;
	public int TileNum;
	public int ItemIndex;
	
	public bool isEmpty;
	
	public GameObject MyItemObj; // 설치된 가구 GameObject
	public GameObject MyParentObj; // 벽지만 Rotate 되면서 보정을 위해 Parent 오브젝트를 구해놨다,
	public int LaneNumber; // 벽지 Rotate 됐을 때 보정을 위해 Parent에서 몇 번째 Lane인지 넘버를 구해놓는다. 벽지만 사용
	
	public void SetScrollView()
	{
		GetComponent<UIDragScrollView>().scrollView = MySpaceSc.Instance.FrameScrollGrid.parent.GetComponent<UIScrollView>();
	}
	
	public void InstallItem(int _itemID)
	{
		ItemIndex = _itemID;
		
		GameObject itemObj = NGUITools.AddChild(gameObject, Resources.Load("Prefab/MySpacePrefab/FrameItemPrefab") as GameObject);
		itemObj.transform.FindChild("Image").GetComponent<UISprite>().spriteName = DataReader.Instance.GetItemData(_itemID).Image;
		
		isEmpty = true;
		
		MyItemObj = itemObj;
	}
	
	public void DestroyMyItem()
	{
		if (MyItemObj != null)
		{
			Destroy(MyItemObj);
			MyItemObj = null;
			ItemIndex = 0;
			isEmpty = false;
		}
	}
}
