/*
 * Runs a room-decoration screen. It builds one frame per owned room plus one frame for buying the
 * next room, and one slot for each item the user holds. On mouse release, Update raycasts and runs
 * a two-step selection: first pick an inventory slot (SelectItem) or an occupied tile
 * (SelectFrameItem), then click a target to place, move, swap or discard. Each placement updates
 * the tile visuals, the UserData inventory and room layout, and the matching slot through
 * CheckItemList. FrameLineOnOff shows the trash box and frame outlines while a selection is
 * active. Frames are built once in Start, while item slots are rebuilt on every enable and
 * destroyed on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MySpaceSc : MonoBehaviour
{
	/// <summary>
	/// Cached on first access through FindObjectOfType. If no MySpaceSc exists yet, Instance
	/// returns null and searches again on the next access.
	/// </summary>
	private static MySpaceSc _Instance;
	
	public static MySpaceSc Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType(typeof(MySpaceSc)) as MySpaceSc;
			}
			
			return _Instance;
		}
	}
	
	public GameObject MySpaceWindow;
	public GameObject FramePrefab;
	public GameObject ItemPrefab;
	public Transform FrameScrollGrid;
	public Transform ItemScrollGrid;
	
	/// <summary>
	/// Owned frames are added in RoomList order, followed by at most one buy frame. BuyFrame
	/// indexes this list with the same number it uses for UserData.RoomList.
	/// </summary>
	public List<GameObject> FrameList = new List<GameObject>();
	public List<GameObject> ItemList = new List<GameObject>();
	
	private RaycastHit hit;
	
	/// <summary>
	/// The two selections are kept exclusive: SetInstallItem clears SelectFrameItem, and Update
	/// clears SelectItem before it sets SelectFrameItem.
	/// </summary>
	public GameObject SelectItem;
	public GameObject SelectFrameItem;
	
	public GameObject TrashBox;

	void Start()
	{
		CreateFrame();
	}

	/// <summary>
	/// The trash box collider stays off until a selection turns it on, so it cannot be hit while
	/// nothing is selected.
	/// </summary>
	void OnEnable()
	{
		SelectItem = null;
		SelectFrameItem = null;
		
		TrashBox.GetComponent<BoxCollider>().enabled = false;
		TrashBox.transform.FindChild("Image").GetComponent<UISprite>().spriteName = "wastebasket_off";
		
		MoveUpWindow(); // 창 올라오기 트윈 시작
		
		// CreateItem appends to ItemList, so this relies on OnDisable's DestroyList having emptied
		// the list. Otherwise slots would be duplicated on each enable.
		CreateItem();
	}
	
	void OnDisable()
	{
		DestroyList();
	}
	
	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			// While a popup is open, the click is left to the popup and no selection changes.
			if (PopupControl.Instance.POPUP_OBJ != null)
			{
				return;	
			}

			if (PopupControl.Instance.POPUP_OBJ != null)
			{
				return;	
			}
			
            Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);      
            
            if (Physics.Raycast(myRay, out hit))
            {
				if (SelectItem != null) // itemslot으로 설치
				{
					// Types 1 and 3 go onto single Lane tiles, and type 2 is handled below. Any
					// other type ignores the click and keeps the selection.
					if (SelectItem.GetComponent<MySpaceItemPrefabSc>().Item.Type == 1 || SelectItem.GetComponent<MySpaceItemPrefabSc>().Item.Type == 3) // Floor, Wall
					{
						// 바닥 칸으로
						if (hit.collider.tag == "Lane")
						{
							// A Lane-tagged hit without a tile component opens the destroy popup
							// with delete type 1 instead. ItemDestroy later removes one item from
							// the inventory.
							if (hit.collider.gameObject.GetComponent<MySpaceTileSc>() != null)
							{
								// 설치 가능한 칸일 테니
								if (hit.collider.gameObject.GetComponent<MySpaceTileSc>().isEmpty == false) // 설치
								{
									int itemID = SelectItem.GetComponent<MySpaceItemPrefabSc>().ItemID;
									hit.collider.gameObject.GetComponent<MySpaceTileSc>().InstallItem(itemID);
									// The count must drop before CheckItemList runs, so that it
									// sees the new count and removes the slot when the count
									// reaches zero.
									UserData.DeleteItem(itemID);
									SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
									
									SelectItem = null;
									
									CheckItemList(itemID);

									UserData.SetRoom(DataReader.Instance.GetItemData(itemID).Type, itemID, hit.collider.gameObject.GetComponent<MySpaceTileSc>().TileNum,
										             hit.collider.gameObject.GetComponent<MySpaceTileSc>().FrameID);
									FrameLineOnOff(false);
									MissionManager.OneDayMissionCheck(5, true);
								}
								else // 선택
								{
									// Clicking an occupied tile while an inventory item is
									// selected switches the selection to that tile's item. The
									// outlines stay on.
									SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
									SelectItem = null;
									
									SelectFrameItem = hit.collider.gameObject;
									SelectFrameItem.GetComponent<MySpaceTileSc>().MyItemObj.transform.FindChild("Select").GetComponent<UISprite>().enabled = true;
								}
							}
							else // 설치 불가능한 칸이면 판매
							{
								PopupControl.Instance.ItemDestroyPopup();
								ItemDestroyPopupSc.Instance.SetDestroyItemPopup(SelectItem.GetComponent<MySpaceItemPrefabSc>().ItemID, 1);
								
								SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
								SelectItem = null;
								
								FrameLineOnOff(false);
							}
						}
						else if (hit.collider.tag != "Button") // 다른 버튼 클릭 했으면 아무일도 없음
						{
							SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
							SelectItem = null;
							FrameLineOnOff(false);
						}
					}
					else if (SelectItem.GetComponent<MySpaceItemPrefabSc>().Item.Type == 2) // Wallpaper
					{
						// Wallpaper accepts Lane or LaneTop and does not check whether the tile is
						// occupied. It is installed on the parent frame by LaneNumber and recorded
						// under LaneNumber instead of TileNum.
						if (hit.collider.tag == "Lane" || hit.collider.tag == "LaneTop")
						{
							if (hit.collider.gameObject.GetComponent<MySpaceTileSc>() != null)
							{
								int itemID = SelectItem.GetComponent<MySpaceItemPrefabSc>().ItemID;
								hit.collider.gameObject.GetComponent<MySpaceTileSc>().MyParentObj.GetComponent<FramePrefabSc>().InstallBG(itemID, hit.collider.gameObject.GetComponent<MySpaceTileSc>().LaneNumber);
								UserData.DeleteItem(itemID);
								SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
								SelectItem = null;
								
								CheckItemList(itemID);
								
								UserData.SetRoom(DataReader.Instance.GetItemData(itemID).Type, itemID, hit.collider.gameObject.GetComponent<MySpaceTileSc>().LaneNumber,
								                 hit.collider.gameObject.GetComponent<MySpaceTileSc>().FrameID);
								FrameLineOnOff(false);
							}
							else
							{
								PopupControl.Instance.ItemDestroyPopup();
								ItemDestroyPopupSc.Instance.SetDestroyItemPopup(SelectItem.GetComponent<MySpaceItemPrefabSc>().ItemID, 1);
								
								SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
								SelectItem = null;
								
								FrameLineOnOff(false);
							}
						}
						else if (hit.collider.tag != "Button")
						{
							SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
							SelectItem = null;
							FrameLineOnOff(false);
						}
						
					}
				}
				else if (SelectFrameItem != null) // slot의 item으로 설치
				{
					if (hit.collider.tag == "Lane")
					{
						if (hit.collider.gameObject.GetComponent<MySpaceTileSc>() != null)
						{
							// The target already holds an item: clicking the same tile deselects
							// it, and clicking a different tile swaps the two items.
							if (hit.collider.gameObject.GetComponent<MySpaceTileSc>().isEmpty == true)
							{
								if (SelectFrameItem == hit.collider.gameObject) // 선택된 칸과 같은 칸을 선택하면 그냥 선택 해제
								{
									SelectFrameItem.GetComponent<MySpaceTileSc>().MyItemObj.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
									SelectFrameItem = null;
									FrameLineOnOff(false);
								}
								else // 선택된 칸과 다른 칸이면
								{
									ChangeFrameItem(SelectFrameItem, hit.collider.gameObject);
									
									SelectFrameItem = null;
									FrameLineOnOff(false);
								}
							}
							else // 빈 칸이면 아이템 이동
							{
								// Move to an empty tile. The item is recorded at the target, the
								// source is written as ID 0 in the same type's layer, and then the
								// source visual is removed.
								int itemIndex = SelectFrameItem.GetComponent<MySpaceTileSc>().ItemIndex;
								hit.collider.gameObject.GetComponent<MySpaceTileSc>().InstallItem(itemIndex);

								UserData.SetRoom(DataReader.Instance.GetItemData(itemIndex).Type, itemIndex, hit.collider.gameObject.GetComponent<MySpaceTileSc>().TileNum,
									             hit.collider.gameObject.GetComponent<MySpaceTileSc>().FrameID);
								UserData.SetRoom(DataReader.Instance.GetItemData(itemIndex).Type, 0, SelectFrameItem.GetComponent<MySpaceTileSc>().TileNum,
									             SelectFrameItem.GetComponent<MySpaceTileSc>().FrameID);
								
								SelectFrameItem.GetComponent<MySpaceTileSc>().DestroyMyItem();
								
								SelectFrameItem = null;
								FrameLineOnOff(false);
							}
						}
						else
						{
							// SelectFrameItem is deliberately kept, because ItemDestroy with
							// delete type 2 reads it when the popup is confirmed.
							PopupControl.Instance.ItemDestroyPopup();
							ItemDestroyPopupSc.Instance.SetDestroyItemPopup(SelectFrameItem.GetComponent<MySpaceTileSc>().ItemIndex, 2);
						}
					}
					else
					{
						// Unlike the inventory branch, any hit that is not a Lane, including
						// buttons, drops the tile selection.
						SelectFrameItem.GetComponent<MySpaceTileSc>().MyItemObj.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
						SelectFrameItem = null;
						FrameLineOnOff(false);
					}
				}
				else
				{
					// With nothing selected, only an occupied tile can be picked up.
					if (hit.collider.tag == "Lane" && hit.collider.gameObject.GetComponent<MySpaceTileSc>() != null && hit.collider.gameObject.GetComponent<MySpaceTileSc>().isEmpty == true)
					{
						SelectFrameItem = hit.collider.gameObject;
						SelectFrameItem.GetComponent<MySpaceTileSc>().MyItemObj.transform.FindChild("Select").GetComponent<UISprite>().enabled = true;
						
						FrameLineOnOff(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Example: with three rooms of which the first two are owned and five room definitions, frames
	/// "0" and "1" are owned. The buy frame is named "2" and priced from RoomDataList[2]. If every
	/// definition is owned, no buy frame is made.
	/// </summary>
	public void CreateFrame()
	{
		int buyCount = 0;
		
		for (int i=0; i<UserData.RoomList.Count; i++)
		{
			if (UserData.RoomList[i].Own == true)
			{
				buyCount += 1;
				
				GameObject frameObj = NGUITools.AddChild(FrameScrollGrid.gameObject, FramePrefab);
				frameObj.GetComponent<FramePrefabSc>().SetFramePrefab(UserData.RoomList[i]);
				frameObj.name = i.ToString();
				
				frameObj.transform.FindChild("BuyBtn").gameObject.SetActive(false);
				FrameList.Add(frameObj);
			}
		}
		
		if (buyCount < DataReader.Instance.RoomDataList.Count)
		{
			GameObject frameObj = NGUITools.AddChild(FrameScrollGrid.gameObject, FramePrefab); // 구매해야할 집은 InItem과 name의 index가 다른 것에 주의
			frameObj.name = buyCount.ToString();
			frameObj.transform.FindChild("Spaces").gameObject.SetActive(false);
			
			// The button click is routed to BuyBtnClicked on this object.
			frameObj.transform.FindChild("BuyBtn").GetComponent<UIButtonMessage>().target = gameObject;
			frameObj.transform.FindChild("BuyBtn").GetComponent<UIButtonMessage>().functionName = "BuyBtnClicked";
			
			frameObj.transform.FindChild("BuyBtn").GetComponent<UIIndex>().ID = DataReader.Instance.RoomDataList[buyCount].ID;
			
			// GoodsType 0 shows the Sprite icon and 1 shows the Jewel icon. Any other value leaves
			// both icons as they are in the prefab.
			if (DataReader.Instance.RoomDataList[buyCount].GoodsType == 0)
			{
				frameObj.transform.FindChild("BuyBtn/Sprite").gameObject.SetActive(true);
				frameObj.transform.FindChild("BuyBtn/Jewel").gameObject.SetActive(false);
			}
			else if (DataReader.Instance.RoomDataList[buyCount].GoodsType == 1)
			{
				frameObj.transform.FindChild("BuyBtn/Sprite").gameObject.SetActive(false);
				frameObj.transform.FindChild("BuyBtn/Jewel").gameObject.SetActive(true);
			}
			
			// "N0" adds group separators and drops decimals according to the current culture, so
			// 12000 becomes "x12,000" under an English culture.
			frameObj.transform.FindChild("BuyBtn").transform.FindChild("Cost").GetComponent<UILabel>().text = "x" + DataReader.Instance.RoomDataList[buyCount].Cost.ToString("N0");

			FrameList.Add(frameObj);
		}
		
		// repositionNow makes UIGrid lay out its children on a later update, after the new
		// children exist.
		FrameScrollGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void CreateItem()
	{
		for (int i=0; i<UserData.ItemList.Count; i++)
		{
			if (UserData.ItemList[i].Count != 0)
			{
				GameObject itemObj = NGUITools.AddChild(ItemScrollGrid.gameObject, ItemPrefab);
				itemObj.name = UserData.ItemList[i].ID.ToString();
				itemObj.GetComponent<MySpaceItemPrefabSc>().SetItem(UserData.ItemList[i].ID);
				itemObj.GetComponent<UIDragScrollView>().scrollView = ItemScrollGrid.parent.GetComponent<UIScrollView>();
				
				ItemList.Add(itemObj);
			}
		}
		
		// The SpringPanel is pointed back at zero so the list scrolls back to its start after a
		// rebuild.
		if (ItemScrollGrid.parent.gameObject.GetComponent<SpringPanel>() != null)
		{
			ItemScrollGrid.parent.gameObject.GetComponent<SpringPanel>().enabled = true;
			ItemScrollGrid.parent.gameObject.GetComponent<SpringPanel>().target = Vector3.zero;
		}
		
		// Example: with 7 slots, dragging is disabled. At 8 or more slots, dragging is enabled.
		if (ItemList.Count < 8)
			ItemScrollGrid.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
		else
			ItemScrollGrid.parent.gameObject.GetComponent<UIScrollView>().enabled = true;
		
		ItemScrollGrid.GetComponent<UIGrid>().Reposition();
		ItemScrollGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Snaps the window to y = -1200, then moves it to the origin over 1.5 s with an elastic ease.
	/// MoveDownWindow plays the reverse.
	/// </summary>
	void MoveUpWindow()
	{
		MySpaceWindow.transform.localPosition = new Vector3(0, -1200, 0);
		
		Hashtable hash = new Hashtable();
		hash.Add("position", new Vector3(0, 0, 0));
		hash.Add("islocal", true);
		hash.Add("time", 1.5f);
		hash.Add("easetype", iTween.EaseType.easeOutElastic);
		
		iTween.MoveTo(MySpaceWindow, hash);
	}
	
	public void MoveDownWindow()
	{
		MySpaceWindow.transform.localPosition = new Vector3(0, 0, 0);
		
		Hashtable hash = new Hashtable();
		hash.Add("position", new Vector3(0, -1200, 0));
		hash.Add("islocal", true);
		hash.Add("time", 1.5f);
		hash.Add("easetype", iTween.EaseType.easeOutElastic);
		
		iTween.MoveTo(MySpaceWindow, hash);
	}
	
	/// <summary>
	/// Destroy removes objects at the end of the frame, but the list is cleared immediately so no
	/// stale references stay in it.
	/// </summary>
	public void DestroyList()
	{
		for (int i=0; i<ItemList.Count; i++)
		{
			Destroy(ItemList[i]);
		}
		
		ItemList.Clear();
	}
	
	/// <summary>
	/// Slots are made one per item ID, so at most one slot matches. The loop breaks after RemoveAt
	/// so it never reads past the shifted list. A nonzero count only refreshes the slot's display.
	/// </summary>
	public void CheckItemList(int _id)
	{
		for (int i=0; i<ItemList.Count; i++)
		{
			if (ItemList[i].GetComponent<MySpaceItemPrefabSc>().ItemID == _id)
			{
				if (UserData.GetItem(_id).Count == 0)
				{
					Destroy(ItemList[i]);
					ItemList.RemoveAt(i);
					break;
				}
				else
				{
					ItemList[i].GetComponent<MySpaceItemPrefabSc>().SetItem(_id);
				}
			}
		}

		ItemScrollGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Toggle logic. Clicking the same slot deselects it and hides the outlines, clicking with
	/// nothing selected selects the slot and shows the outlines, and clicking a different slot
	/// moves the highlight while the outlines stay on.
	/// </summary>
	public void SetInstallItem(GameObject _obj)
	{
		CancelSelectFrameItem();
		
		if (SelectItem == _obj) // 지금 선택한놈과 아이템슬롯의 놈이 같으면
		{
			SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
			SelectItem = null;
			
			FrameLineOnOff(false);
		}
		else if (SelectItem == null)
		{
			SelectItem = _obj;
			SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = true;
			FrameLineOnOff(true);
		}
		else if (SelectItem != _obj)
		{
			SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = false;
			SelectItem = _obj;
			SelectItem.GetComponent<MySpaceItemPrefabSc>().SelectSprite.enabled = true;
		}
	}
	
	/// <summary>
	/// Only clears the tile highlight. It leaves the trash box and outlines as they are, for the
	/// caller to handle.
	/// </summary>
	public void CancelSelectFrameItem()
	{
		if (SelectFrameItem != null)
		{
			SelectFrameItem.GetComponent<MySpaceTileSc>().MyItemObj.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
			SelectFrameItem = null;
		}
	}
	
	/// <summary>
	/// Both tiles are read before either is cleared, because DestroyMyItem resets ItemIndex to 0.
	/// Example: if tile A holds 11 and tile B holds 22, A ends with 22 and B with 11, each recorded
	/// under its own tile number and frame.
	/// </summary>
	public void ChangeFrameItem(GameObject _fItemObj, GameObject _tItemObj)
	{
		MySpaceTileSc _fMyItemObj = _fItemObj.GetComponent<MySpaceTileSc>();
		MySpaceTileSc _tMyItemObj = _tItemObj.GetComponent<MySpaceTileSc>();
		
		int _fID = _fMyItemObj.ItemIndex;
		int _fFrameID = _fMyItemObj.FrameID;
		int _fNum = _fMyItemObj.TileNum;
		
		int _tID = _tMyItemObj.ItemIndex;
		int _tFrameID = _tMyItemObj.FrameID;
		int _tNum = _tMyItemObj.TileNum;
		
		_fMyItemObj.DestroyMyItem();
		_tMyItemObj.DestroyMyItem();
		
		_fMyItemObj.InstallItem(_tID);
		_tMyItemObj.InstallItem(_fID);
		
		UserData.SetRoom(DataReader.Instance.GetItemData(_tID).Type, _tID, _fNum, _fFrameID);
		UserData.SetRoom(DataReader.Instance.GetItemData(_fID).Type, _fID, _tNum, _tFrameID);
	}
	
	/// <summary>
	/// Only frames whose RoomData is owned get outlines, so the buy frame is never outlined.
	/// </summary>
	public void FrameLineOnOff(bool _isOn)
	{
		if (_isOn == true)
		{
			TrashBox.GetComponent<BoxCollider>().enabled = true;
			TrashBox.transform.FindChild("Image").GetComponent<UISprite>().spriteName = "wastebasket_on";

			TrashBox.GetComponent<TweenScale>().enabled = true;
			
			for (int i=0; i<FrameList.Count; i++)
			{
				if (FrameList[i].GetComponent<FramePrefabSc>().RoomData.Own == true)
				{
					FrameList[i].transform.FindChild("Line").GetComponent<UISprite>().enabled = true;
				}
			}
		}
		else
		{
			TrashBox.GetComponent<BoxCollider>().enabled = false;
			TrashBox.transform.FindChild("Image").GetComponent<UISprite>().spriteName = "wastebasket_off";
			
			TrashBox.GetComponent<TweenScale>().enabled = false;
			// Disabling the tween can leave the trash box mid-scale, so the scale is reset to 1.
			TrashBox.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			for (int i=0; i<FrameList.Count; i++)
			{
				if (FrameList[i].GetComponent<FramePrefabSc>().RoomData.Own == true)
				{
					FrameList[i].transform.FindChild("Line").GetComponent<UISprite>().enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Maps the button's room ID to its index in UserData.RoomList. If the ID is not found, it
	/// falls back to index 0.
	/// </summary>
	public void BuyBtnClicked(GameObject _btnObj)
	{
		int roomIndex = 0;
		
		for (int i=0; i<UserData.RoomList.Count; i++)
		{
			if (_btnObj.GetComponent<UIIndex>().ID == UserData.RoomList[i].ID)
			{
				roomIndex = i;
				break;
			}
		}
		PopupControl.Instance.FrameBuyPopup();
		FrameBuyPopupSc.Instance.SetFrameBuyPopup(roomIndex);
	}
	
	/// <summary>
	/// Delete type 1 discards one inventory item. Any other value clears the item on the tile still
	/// held in SelectFrameItem.
	/// </summary>
	public void ItemDestroy(int _itemID, int _deleteType)
	{
		if (_deleteType == 1)
		{
			UserData.DeleteItem(_itemID);
			CheckItemList(_itemID);
		}
		else
		{
			// ItemIndex must be read before DestroyMyItem, which resets it to 0.
			UserData.SetRoom(DataReader.Instance.GetItemData(SelectFrameItem.GetComponent<MySpaceTileSc>().ItemIndex).Type, 0, SelectFrameItem.GetComponent<MySpaceTileSc>().TileNum,
             SelectFrameItem.GetComponent<MySpaceTileSc>().FrameID);
			
			SelectFrameItem.GetComponent<MySpaceTileSc>().DestroyMyItem();
			
			SelectFrameItem = null;
			FrameLineOnOff(false);
		}
	}
	
	/// <summary>
	/// Turns the buy frame at ArrayNum into an owned frame, then appends a buy frame for the next
	/// room if one is defined. Example: with 5 definitions, buying room 2 adds buy frame "3", and
	/// buying room 4 adds none.
	/// </summary>
	public void BuyFrame(int ArrayNum)
	{
		UserData.CreateRoom(ArrayNum);
		
		FrameList[ArrayNum].transform.FindChild("BuyBtn").gameObject.SetActive(false);
		FrameList[ArrayNum].transform.FindChild("Spaces").gameObject.SetActive(true);
		
		FrameList[ArrayNum].GetComponent<FramePrefabSc>().SetFramePrefab(UserData.RoomList[ArrayNum]);
		
		if (ArrayNum + 1 < DataReader.Instance.RoomDataList.Count)
		{
			GameObject frameObj = NGUITools.AddChild(FrameScrollGrid.gameObject, FramePrefab); // 구매해야할 집은 InItem과 name의 index가 다른 것에 주의
			frameObj.name = (ArrayNum + 1).ToString();
			frameObj.transform.FindChild("Spaces").gameObject.SetActive(false);
			
			frameObj.transform.FindChild("BuyBtn").GetComponent<UIButtonMessage>().target = gameObject;
			frameObj.transform.FindChild("BuyBtn").GetComponent<UIButtonMessage>().functionName = "BuyBtnClicked";
			
			frameObj.transform.FindChild("BuyBtn").GetComponent<UIIndex>().ID = DataReader.Instance.RoomDataList[ArrayNum + 1].ID;
			
			if (DataReader.Instance.RoomDataList[ArrayNum + 1].GoodsType == 0)
			{
				frameObj.transform.FindChild("BuyBtn/Sprite").gameObject.SetActive(true);
				frameObj.transform.FindChild("BuyBtn/Jewel").gameObject.SetActive(false);
			}
			else if (DataReader.Instance.RoomDataList[ArrayNum + 1].GoodsType == 1)
			{
				frameObj.transform.FindChild("BuyBtn/Sprite").gameObject.SetActive(false);
				frameObj.transform.FindChild("BuyBtn/Jewel").gameObject.SetActive(true);
			}
			
			frameObj.transform.FindChild("BuyBtn").transform.FindChild("Cost").GetComponent<UILabel>().text = "x" + DataReader.Instance.RoomDataList[ArrayNum + 1].Cost.ToString("N0");
			
			FrameList.Add(frameObj);
		}
		
		FrameScrollGrid.GetComponent<UIGrid>().repositionNow = true;
	}
}
