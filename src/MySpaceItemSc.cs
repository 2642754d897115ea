/*
 * Represents one slot of the player's space layout that holds up to two item IDs, draws their
 * sprites and moves items between the inventory, other slots and saved data when clicked. SetInfo
 * fills ID from a comma-separated string and redraws; the second overload also binds the save
 * record and this slot's position in its arrays. A click goes to SetSpaceBtnClick, which reads and
 * clears the selection state held by MySpaceManagerSc. It then changes ID and msData through
 * AddEquipSlotItemID or DestroyEquipSlotItemID and redraws through SetInfo.
 */
using UnityEngine;

public class MySpaceItemSc : MonoBehaviour
{
    /// <summary>
    /// Image[i] shows the item in ID[i]; null entries are skipped when drawing.
    /// </summary>
    public UISprite[] Image = new UISprite[2];
    public GameObject Select;
    public int IndexID;
    public int Index;

    /// <summary>
    /// Two item IDs kept as strings, with "0" marking an empty position; they are parsed with
    /// int.Parse whenever an item lookup is needed.
    /// </summary>
    public string[] ID = new string[2];

    /// <summary>
    /// Save record this slot writes into at element Index of its EquipSlotItemID and
    /// EquipSlotBgItemID arrays.
    /// </summary>
    public UserData.SaveMySpaceData msData;

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    /// <summary>
    /// 필드 배경 아틀라스 셋팅시 - 리스트 이미지 셋팅
    /// </summary>
    public void SetInfo(string id)
    {
        // Positions beyond the number of parts keep their earlier ID, so an empty second position
        // needs ID cleared first, as DestroyEquipSlotItemID does.
        string[] strSplit = id.Split(',');
        for (int i = 0; i < strSplit.Length; i++)
            ID[i] = strSplit[i];

        for (int i = 0; i < 2; i++)
        {
            // The item data is looked up before the "0" check but only read for non-empty IDs.
            ItemData data = DataReader.Instance.GetItemData(int.Parse(ID[i]));
            if (Image[i] != null)
            {
                if (ID[i] == "0")
                {
                    Image[i].enabled = false;
                }
                else
                {
                    Image[i].enabled = true;
                    Image[i].spriteName = data.Image;
                }
            }
        }

        // Assigning rather than adding keeps a single click handler however often SetInfo runs.
        UIEventListener.Get(this.gameObject).onClick = SetSpaceBtnClick;
    }

    /// <summary>
    /// 내 필드 셋팅시 - 장착 슬롯 이미지 셋팅
    /// </summary>
    public void SetInfo(UserData.SaveMySpaceData smsData, string id, int index)
    {
        msData = smsData;
        string[] strSplit = id.Split(',');
        for (int i = 0; i < strSplit.Length; i++)
            ID[i] = strSplit[i];

        // Index picks which element of the save arrays this slot owns.
        Index = index;

        for (int i = 0; i < 2; i++)
        {
            ItemData data = DataReader.Instance.GetItemData(int.Parse(ID[i]));
            if (Image[i] != null)
            {
                if (ID[i] == "0")
                {
                    Image[i].enabled = false;
                }
                else
                {
                    Image[i].enabled = true;
                    Image[i].spriteName = data.Image;
                }
            }
        }

        UIEventListener.Get(this.gameObject).onClick = SetSpaceBtnClick;
    }

    /// <summary>
    /// 안겹치는 쪽 ID값
    /// </summary>
    public string GetID()
    {
        // Keeps the last non-empty entry and its position; {"12","34"} gives "34" with IndexID 1,
        // {"12","0"} gives "12" with IndexID 0, and an empty slot gives "0" with IndexID 0.
        IndexID = 0;
        string strReturn = "0";
        for (int i = 0; i < ID.Length; i++)
        {
            if (ID[i] != "0")
            {
                IndexID = i;
                strReturn = ID[i];
            }
        }
        return strReturn;
    }

    /// <summary>
    /// 겹치는 쪽 ID값
    /// </summary>
    public string GetListID()
    {
        // Returns "0" at the first empty position and stores that position in IndexID, so a "0"
        // result means the slot has room; when both are filled it returns ID[1] and IndexID stays
        // 0.
        IndexID = 0;
        string strReturn = "0";
        for (int i = 0; i < ID.Length; i++)
        {
            if (ID[i] == "0")
            {
                IndexID = i;
                strReturn = "0";
                return ID[i];
            }
            strReturn = ID[i];
        }
        return strReturn;
    }

    public int GetListIndexID(string ItemID)
    {
        // Result is the last position holding ItemID, or 0 when none matches.
        int index = 0;
        for (int i = 0; i < ID.Length; i++)
        {
            if (ID[i] == ItemID)
            {
                index = i;
            }
        }
        return index;
    }

    public void AddEquipSlotItemID(string ItemID)
    {
        ItemData data = DataReader.Instance.GetItemData(int.Parse(ItemID));
        // Type 1 items take the first empty position and are not placed when both are full; other
        // types take position 0, and an item already there goes back to the inventory.
        if (data.Type == 1)
        {
            for (int i = 0; i < ID.Length; i++)
            {
                if (ID[i] == "0")
                {
                    ID[i] = ItemID;
                    break;
                }
            }
        }
        else
        {
            if (ID[0] != "0")
                UserData.AddItem(int.Parse(ID[0]));
            ID[0] = ItemID;
        }
        
        // Rebuilds the save strings from ID: type 1 entries form a comma list, so {"5","7"} gives
        // "5,7", and a type 2 entry becomes the background entry.
        for (int i = 0; i < ID.Length; i++)
        {
            if (ID[i] != "0")
            {
                ItemData data2 = DataReader.Instance.GetItemData(int.Parse(ID[i]));
                if (data2.Type == 1)
                {
                    if (i == 0)
                        msData.EquipSlotItemID[Index] = ID[i];
                    else
                        msData.EquipSlotItemID[Index] += "," + ID[i];
                }
                else if (data2.Type == 2)
                {
                    msData.EquipSlotBgItemID[Index] = ID[i];
                }
            }
        }
    }

    public void ChangeEquipSlotItemID(string ItemID, int index)
    {
        // Changes only the in-memory ID, not msData or the sprites.
        ID[index] = ItemID;
    }

    public void DestroyEquipSlotItemID(int ItemIndex)
    {
        string strReturn = "0";

        // The type of the removed item chooses whether the item or the background save string is
        // edited.
        ItemData data = DataReader.Instance.GetItemData(int.Parse(ID[ItemIndex]));
        string[] str = null;
        if (data.Type == 1)
        {
            str = msData.EquipSlotItemID[Index].Split(',');
        }
        else if (data.Type == 2)
        {
            str = msData.EquipSlotBgItemID[Index].Split(',');
        }

        // Clearing both positions lets SetInfo, given a single ID, leave the second position
        // empty.
        for (int i = 0; i < ID.Length; i++)
        {
            ID[i] = "0";
        }

        // Keeps the last saved part at a position other than ItemIndex; saved "5,7" with ItemIndex
        // 0 yields "7", and a one-item string yields "0".
        for (int i = 0; i < str.Length; i++)
        {
            if (i != ItemIndex)
            {
                strReturn = str[i];
            }
        }

        if (data.Type == 1)
        {
            msData.EquipSlotItemID[Index] = strReturn;
        }
        else if (data.Type == 2)
        {
            msData.EquipSlotBgItemID[Index] = strReturn;
        }

        SetInfo(strReturn);
    }

    // 내 우주 리스트의 아이템 클릭시
    private void SetSpaceBtnClick(GameObject obj)
    {
        // SelectItem is the chosen inventory entry and SpaceSelectItem the chosen slot; which of
        // them is set decides the case below.
        GameObject selectItem = MySpaceManagerSc.Instance.SelectItem;
        GameObject spaceListSelectItem = MySpaceManagerSc.Instance.SpaceSelectItem;

        if (selectItem != null)
        {
            // Equips from the inventory only when no slot is selected and this slot has room; the
            // inventory count drops by one before the item is added.
            if (spaceListSelectItem == null && GetListID() == "0")
            {
                string itemID = selectItem.name;

                // data 갯수 하나 줄림.
                UserData.DeleteItem(int.Parse(itemID), 1);

                AddEquipSlotItemID(itemID);
                MissionManager.OneDayMissionCheck(5, true);

                ItemData idata = DataReader.Instance.GetItemData(int.Parse(itemID));
                // Redraws from the rebuilt save string that matches the item's type.
                if (idata.Type == 1)
                    SetInfo(msData.EquipSlotItemID[Index]);
                else if (idata.Type == 2)
                    SetInfo(msData.EquipSlotBgItemID[Index]);

                selectItem.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
                MySpaceManagerSc.Instance.SelectItem = null;

                MySpaceManagerSc.Instance.SetSpaceListLine(false);
                MySpaceManagerSc.Instance.SetSpaceBgListLine(false);
                MySpaceManagerSc.Instance.SetTrash(false);

                MySpaceManagerSc.Instance.LiftIcon();
            }
            else if (spaceListSelectItem != null)
            {
                // An inventory item together with a selected slot cancels the slot selection
                // without equipping anything.
                Select.SetActive(false);
                MySpaceManagerSc.Instance.SetSpaceListLine(false);
                MySpaceManagerSc.Instance.SetSpaceBgListLine(false);
                MySpaceManagerSc.Instance.SpaceSelectItem = null;

                MySpaceManagerSc.Instance.SetTrash(false);
                MySpaceManagerSc.Instance.LiftIcon();
            }
        }
        else
        {
            if (spaceListSelectItem == null)
            {
                // With nothing selected, this slot becomes the selected one and the list line and
                // trash are shown.
                Select.SetActive(true);
                MySpaceManagerSc.Instance.SpaceSelectItem = obj;
                MySpaceManagerSc.Instance.SetSpaceListLine(true);
                MySpaceManagerSc.Instance.SetTrash(true);

                MySpaceManagerSc.Instance.LiftIcon();
            }
            else if (spaceListSelectItem != null)
            {
                // Moves between slots only when this slot has room and differs from the selected
                // one; the source's last item is added here first and then removed from the source
                // at the position GetListIndexID finds.
                if (GetListID() == "0")
                {
                    if (spaceListSelectItem.GetComponent<MySpaceItemSc>().Index != this.Index)
                    {
                        string itemID = spaceListSelectItem.GetComponent<MySpaceItemSc>().GetID();

                        ItemData idata = DataReader.Instance.GetItemData(int.Parse(itemID));

                        AddEquipSlotItemID(itemID);

                        if (idata.Type == 1)
                            SetInfo(msData.EquipSlotItemID[Index]);
                        else if (idata.Type == 2)
                            SetInfo(msData.EquipSlotBgItemID[Index]);
                        spaceListSelectItem.GetComponent<MySpaceItemSc>().DestroyEquipSlotItemID(spaceListSelectItem.GetComponent<MySpaceItemSc>().GetListIndexID(itemID));
                    }
                }

                spaceListSelectItem.GetComponent<MySpaceItemSc>().Select.SetActive(false);
                MySpaceManagerSc.Instance.SpaceSelectItem = null;
                MySpaceManagerSc.Instance.SetSpaceListLine(false);
                MySpaceManagerSc.Instance.SetSpaceBgListLine(false);
                MySpaceManagerSc.Instance.SetTrash(false);
                MySpaceManagerSc.Instance.LiftIcon();
            }
        }
        // Runs after every case: list colliders are reset and the item list is rebuilt.
        MySpaceManagerSc.Instance.SetSpaceListCollider(true);
        MySpaceManagerSc.Instance.SetSpaceBgListCollider(false);

        MySpaceManagerSc.Instance.ReCreateItem();
    }
}
