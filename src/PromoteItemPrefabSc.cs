using UnityEngine;

public class PromoteItemPrefabSc : MonoBehaviour {
	
	public int ID;
	public UISprite Item;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetInfo(int ID)
	{
		PromoteItemData data = DataReader.Instance.GetPromoteItemData(ID);
		
		Item.spriteName = data.Image;
	}
}
