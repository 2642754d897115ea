/*
 * Runs the promotion screen for the owned box selected by UserData.PromoteBoxIndex, reading and
 * writing UI objects held by GameSceneScript. Each time the component is enabled, SetInfo fills
 * the experience bar, level and cost labels, the level-up button and the next reward preview, then
 * slides the tweens in; AniPlay(false) snaps them back and restores the normal play screen. The
 * item button toggles a list of owned promote items that BoxItemListSetting builds and
 * InitBoxItemList destroys. Picking a row in BoxItemSelect and then clicking an equip slot in
 * BoxItemSlotClick passes that item to the slot. Level 40 is treated as the cap everywhere.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PromoteSc : MonoBehaviour
{
    private static PromoteSc _Instance;
    /// <summary>
    /// Lazy scene lookup: the first read searches with FindObjectOfType and caches the result;
    /// while none is found it returns null and searches again on the next read.
    /// </summary>
    public static PromoteSc Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(PromoteSc)) as PromoteSc;
            }

            return _Instance;
        }
    }

    public GameObject ItemBtn;
    public GameObject Next;
    public GameObject ItemList;
    /// <summary>
    /// Set only when SetInfo adds the tween to FeverObj; on later calls the component already
    /// exists, so the earlier reference is kept. AniPlay uses it, so SetInfo must have run first.
    /// </summary>
    TweenPosition TwPos;

    public UISprite BoxImage;

    public UISprite ExpBar;
    public UILabel ExpLabel;
    public UILabel LavelLabel;

    public UILabel BtnLavelLabel_off;
    public UILabel BtnLavelLabel_on;
    public UILabel BtnLavel_On;

    public GameObject LevelUp;
    public GameObject Info;

    /// <summary>
    /// Handle of the LevelUpAlpha run started by LevelUpEffect; nothing here sets it back to null
    /// when the coroutine ends.
    /// </summary>
    public Coroutine _coroutine;

    // 보유상자 아이템 목록.
    public UIScrollView BoxItemSV;
    public UIGrid BoxItemGrid;
    public GameObject BoxItem;
 
    /// <summary>
    /// Rows created by BoxItemListSetting, in the same order as UserData.PromoteItemList; ReSetInfo
    /// depends on that index match.
    /// </summary>
    public List<GameObject> BoxItemList = new List<GameObject>();

    /// <summary>
    /// True while the item list is open; flipped by ItemBtnClick and forced back to false by
    /// AniPlay(false).
    /// </summary>
    bool ItemListOption = false;
    /// <summary>
    /// Row currently highlighted in the item list, or null when nothing is picked.
    /// </summary>
    public GameObject SelectBoxItem;

	void Awake ()
    {
        // Awake runs before OnEnable, so these child lookups are ready for the first SetInfo.
        // Values found here replace anything assigned to these fields in the inspector.
        UIEventListener.Get(ItemBtn).onClick = ItemBtnClick;

        ExpBar = GameSceneScript.Instance.PromoteExp.transform.FindChild("Exp/bar").GetComponent<UISprite>();
        ExpLabel = GameSceneScript.Instance.PromoteExp.transform.FindChild("Exp/Label").GetComponent<UILabel>();
        BoxImage = GameSceneScript.Instance.PromoteLavelBtn.transform.FindChild("BoxImage").GetComponent<UISprite>();
        BtnLavelLabel_off = GameSceneScript.Instance.PromoteLavelBtn.transform.FindChild("Label_off").GetComponent<UILabel>();
        BtnLavelLabel_on = GameSceneScript.Instance.PromoteLavelBtn.transform.FindChild("Label_on").GetComponent<UILabel>();
        BtnLavel_On = GameSceneScript.Instance.PromoteLavelBtn.transform.FindChild("LvLabel_on").GetComponent<UILabel>();
	}

    void Start()
    {
    }

	void Update ()
    {
    }

    void OnEnable()
    {
        // Rebuilds the whole screen each time the panel is shown.
        SetInfo();
    }

    public void SetInfo()
    {
         SetBoxImage();

        // The fever tween is added only once, with its start taken from the position at that
        // moment and its end 200 units to the left, e.g. (300, 50, 0) to (100, 50, 0) over 0.2 s.
        if(GameSceneScript.Instance.FeverObj.GetComponent<TweenPosition>() == null)
        {
            TwPos = GameSceneScript.Instance.FeverObj.AddComponent<TweenPosition>();

            Vector3 CurrentPos = GameSceneScript.Instance.FeverObj.transform.localPosition;
            TwPos.from = CurrentPos;
            TwPos.to = new Vector3(CurrentPos.x - 200, CurrentPos.y, CurrentPos.z);
            TwPos.duration = 0.2f;
        }

        // All four slide tweens get the same delay so they start together.
        ItemBtn.GetComponent<TweenPosition>().delay = SideBarSc.Instance.PromoteDtime;
        Next.GetComponent<TweenPosition>().delay = SideBarSc.Instance.PromoteDtime;
        TwPos.delay = SideBarSc.Instance.PromoteDtime;
        GameSceneScript.Instance.PromoteTitle.GetComponent<TweenPosition>().delay = SideBarSc.Instance.PromoteDtime;

        GameSceneScript.Instance.Top_CountUI.SetActive(false);
        GameSceneScript.Instance.PromoteExp.SetActive(true);
        GameSceneScript.Instance.PromoteTitle.SetActive(true);

        // Record of the box being promoted; each setter below reads its level, touch count and ID
        // from it.
        UserData.SaveBoxLevel PB = UserData.bLevel[UserData.PromoteBoxIndex];
        SetExpGageBar(PB);
        SetExpLabel(PB);
        SetLavel(PB);
        SetLavelBtnLabel(PB);

        // 다음레벨 아이템 이미지 표시.
        NextItem();

        AniPlay(true);
    }

    // 경험치 게이지 바.
    public void SetExpGageBar(UserData.SaveBoxLevel PromoteBox)
    {
        // Float cast avoids integer division: 150 touches against 200 required gives 0.75 rather
        // than 0, and 200 of 200 gives 1, which fills the bar and enables the button.
        float ExpGage = ((float)PromoteBox.TouchCount / DataReader.Instance.GetBoxLevelData(PromoteBox.BoxLevel, PromoteBox.BoxID).TouchCount);

        // At level 40 or above the bar stays full and the button stays disabled, whatever the
        // touch count is. Writes go through Instance, which is this object only when it is the one
        // the lookup found.
        if(PromoteBox.BoxLevel < 40)
        {
            if (ExpGage < 1)
            {
                PromoteSc.Instance.ExpBar.fillAmount = ExpGage;
                SetLavelBtn(false);
            }
            if(ExpGage >= 1)
            {
                PromoteSc.Instance.ExpBar.fillAmount = 1;
                SetLavelBtn(true);
            }
        }
        else
        {
            PromoteSc.Instance.ExpBar.fillAmount = 1;
            SetLavelBtn(false);
        }
    }

    // 경험치 표시.
    public void SetExpLabel(UserData.SaveBoxLevel PromoteBox)
    {
        if (PromoteBox.BoxLevel < 40)
        {
            // N0 adds group separators and no decimals, e.g. 1234 becomes "1,234" under a culture
            // that groups with commas.
            ExpLabel.text = PromoteBox.TouchCount.ToString("N0") + "/" + DataReader.Instance.GetBoxLevelData(PromoteBox.BoxLevel, PromoteBox.BoxID).TouchCount.ToString("N0");
        }
        else
        {
            // At the cap both sides show level 40's required count, so the label reads as full.
            ExpLabel.text = DataReader.Instance.GetBoxLevelData(40, PromoteBox.BoxID).TouchCount.ToString("N0") + "/" + DataReader.Instance.GetBoxLevelData(40, PromoteBox.BoxID).TouchCount.ToString("N0");
        }
    }

    // 승급버튼.
    public void SetLavelBtn(bool state)
    {
        GameObject LavelBtn = GameSceneScript.Instance.PromoteLavelBtn;

        // The collider decides whether the button can be clicked and the scale tween makes it
        // pulse; the on and off child sets are shown or hidden in opposite pairs.
        if (state)
        {
            LavelBtn.GetComponent<BoxCollider>().enabled = true;
            LavelBtn.GetComponent<TweenScale>().enabled = true;
            LavelBtn.transform.FindChild("Sprite_on").gameObject.SetActive(true);
            LavelBtn.transform.FindChild("LvLabel_on").gameObject.SetActive(true);
            LavelBtn.transform.FindChild("Label_on").gameObject.SetActive(true);
            LavelBtn.transform.FindChild("Sprite_off").gameObject.SetActive(false);
            LavelBtn.transform.FindChild("LvLabel_off").gameObject.SetActive(false);
            LavelBtn.transform.FindChild("Label_off").gameObject.SetActive(false);
        }
        else
        {
            LavelBtn.GetComponent<BoxCollider>().enabled = false;
            LavelBtn.GetComponent<TweenScale>().enabled = false;
            // Disabling the tween can stop it partway through a pulse, so the scale is set back to
            // 1.
            LavelBtn.transform.localScale = new Vector3(1, 1, 1);
            LavelBtn.transform.FindChild("Sprite_on").gameObject.SetActive(false);
            LavelBtn.transform.FindChild("LvLabel_on").gameObject.SetActive(false);
            LavelBtn.transform.FindChild("Label_on").gameObject.SetActive(false);
            LavelBtn.transform.FindChild("Sprite_off").gameObject.SetActive(true);
            LavelBtn.transform.FindChild("LvLabel_off").gameObject.SetActive(true);
            LavelBtn.transform.FindChild("Label_off").gameObject.SetActive(true);
        }
    }

    // 레벨.
    public void SetLavel(UserData.SaveBoxLevel PromoteBox)
    {
        GameSceneScript.Instance.Promote_Level.text = "Lv." + PromoteBox.BoxLevel;
    }

    public void SetLavelBtnLabel(UserData.SaveBoxLevel PromoteBox)
    {
        if (PromoteBox.BoxLevel < 40)
        {
            // Shows the cost of leaving the current level, identical on both label variants.
            BtnLavelLabel_off.text = "x" + DataReader.Instance.GetBoxLevelData(PromoteBox.BoxLevel, PromoteBox.BoxID).Cost.ToString("N0");
            BtnLavelLabel_on.text = "x" + DataReader.Instance.GetBoxLevelData(PromoteBox.BoxLevel, PromoteBox.BoxID).Cost.ToString("N0");
            // Offsets the box icon left by roughly half the text width using integer math:
            // fontSize 30 and "x1,000" (6 chars) give 30/2=15, 15*6=90, 90/2=45, so x is -45. An
            // odd fontSize loses its remainder first, so 25 behaves like 24.
            BoxImage.transform.localPosition = new Vector3(-(BtnLavelLabel_off.fontSize / 2 * BtnLavelLabel_off.text.Length / 2), -3.0f, 0.0f);
            BoxImage.gameObject.SetActive(true);
        }
        else
        {
            // At the cap there is no cost to show, so the labels are emptied and the icon is
            // hidden.
            BtnLavelLabel_off.text = string.Empty;
            BtnLavelLabel_on.text = string.Empty;
            BoxImage.gameObject.SetActive(false);
        }
    }

    // 애니.
    public void AniPlay(bool state)
    {
        // Opening: each tween is reset to its start and played forward, so replays begin from the
        // same place.
        if(state)
        {
            ItemBtn.GetComponent<TweenPosition>().ResetToBeginning();
            ItemBtn.GetComponent<TweenPosition>().Play(state);
            Next.GetComponent<TweenPosition>().ResetToBeginning();
            Next.GetComponent<TweenPosition>().Play(state);
            GameSceneScript.Instance.PromoteTitle.GetComponent<TweenPosition>().ResetToBeginning();
            GameSceneScript.Instance.PromoteTitle.GetComponent<TweenPosition>().Play(state);

            TwPos.ResetToBeginning();
            TwPos.Play(state);
        }
        else
        {
            // Closing: elements are placed directly at their tween start positions instead of
            // being animated back.
            ItemBtn.transform.localPosition = ItemBtn.GetComponent<TweenPosition>().from;
            Next.transform.localPosition = Next.GetComponent<TweenPosition>().from;
            GameSceneScript.Instance.PromoteTitle.transform.localPosition = GameSceneScript.Instance.PromoteTitle.GetComponent<TweenPosition>().from;

            ItemBtn.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "common_05";
            ItemBtn.transform.FindChild("arrow").GetComponent<UISprite>().spriteName = "arrow_02";
            // The list tween is reset and the equip slot hidden only when the list was open; the
            // position is then forced to the start in every case.
            if (ItemListOption)
            {
                ItemList.GetComponent<TweenPosition>().ResetToBeginning();
                GameSceneScript.Instance.PromoteEquipSlot.SetActive(false);
            }
            ItemList.transform.localPosition = ItemList.GetComponent<TweenPosition>().from;
            ItemListOption = false;

            GameSceneScript.Instance.Top_CountUI.SetActive(true);
            GameSceneScript.Instance.PromoteExp.SetActive(false);
            GameSceneScript.Instance.PromoteEquipSlot.SetActive(false);
            GameSceneScript.Instance.PromoteTitle.SetActive(false);
            GameSceneScript.Instance.TouchBtn.SetActive(true);
            // Redraws the box for UserData.Box.ID, which can differ from the box shown during
            // promotion.
            GameSceneScript.Instance.SetImage(UserData.Box.ID);
            Info.SetActive(false);

            // Destroys the list rows so the next opening builds them from current data.
            InitBoxItemList();

            if(_coroutine != null)
            {
                // Stopping by name only affects coroutines started by name, which matches how
                // LevelUpEffect starts LevelUpAlpha.
                StopCoroutine("LevelUpAlpha");
                LevelUp.GetComponent<UIPanel>().alpha = 1;
                LevelUp.GetComponent<TweenAlpha>().enabled = false;
                LevelUp.SetActive(false);
            }
            
            // Plays the fever tween in reverse, moving FeverObj back to the position recorded when
            // the tween was added.
            TwPos.Play(false);
        }
    }

    // 아이템 버튼을 눌렀을 경우 실행.
    public void ItemBtnClick(GameObject obj)
    {
        // Each click flips the state; the branch below follows the new value.
        ItemListOption = !ItemListOption;
        if(ItemListOption)
        {
            ItemBtn.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "common_06";
            ItemBtn.transform.FindChild("arrow").GetComponent<UISprite>().spriteName = "arrow_03";
            GameSceneScript.Instance.TouchBtn.SetActive(false);
            ItemList.GetComponent<TweenPosition>().Play(true);
            // The slot and stat panel appear after a delay in EquipSlot, while the list starts
            // sliding right away.
            StartCoroutine(EquipSlot(true));

            // Rows are appended to BoxItemList, which the closing branch and AniPlay(false) empty,
            // so an open always starts from an empty list.
            BoxItemListSetting();
        }
        else
        {
            // Rows are destroyed before the list slides away.
            InitBoxItemList();
            ItemBtn.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "common_05";
            ItemBtn.transform.FindChild("arrow").GetComponent<UISprite>().spriteName = "arrow_02";
            GameSceneScript.Instance.TouchBtn.SetActive(true);
            ItemList.GetComponent<TweenPosition>().Play(false);
            StartCoroutine(EquipSlot(false));
        }
    }

    // 아이템 슬롯 등장.
    IEnumerator EquipSlot(bool state)
    {
        if(state)
        {
            // Showing waits 0.3 s after the list starts moving; hiding happens immediately.
            yield return new WaitForSeconds(0.3f);
            GameSceneScript.Instance.PromoteEquipSlot.SetActive(true);
            Info.SetActive(true);
            SetStatInfo();
        }
        else
        {
            GameSceneScript.Instance.PromoteEquipSlot.SetActive(false);
            Info.SetActive(false);
        }
        yield return null;
    }

    private void SetStatInfo()
    {
        // Current level data for the promoted box, used below as the base for next-level
        // differences.
        BoxLevelData levelData = DataReader.Instance.GetBoxLevelData(UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel, UserData.bLevel[UserData.PromoteBoxIndex].BoxID);
        BoxData box = DataReader.Instance.GetBoxData(UserData.bLevel[UserData.PromoteBoxIndex].BoxID);

        float BoxCount = 0.0f;
        float WeaponCount = 0.0f;
        float FeverCount = 0.0f;

        // Totals cover every owned box at its own level, so the stats are account-wide and not
        // only for this box. For example, two boxes with BoxTouchCount 1.5 and 2.25 show "3.75%".
        for(int i = 0; i < UserData.bLevel.Count; i++)
        {
            BoxLevelData ownedLevelData = DataReader.Instance.GetBoxLevelData(UserData.bLevel[i].BoxLevel, UserData.bLevel[i].BoxID);
            BoxCount += ownedLevelData.BoxTouchCount;
            WeaponCount += ownedLevelData.WeaponTouchCount;
            FeverCount += ownedLevelData.FeverCritical;
        }
        
        Info.transform.FindChild("NameLabel").GetComponent<UILabel>().text = box.Name;
        Info.transform.FindChild("LvLabel").GetComponent<UILabel>().text = "Lv." + UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel;
        Info.transform.FindChild("bTouchCount").GetComponent<UILabel>().text = BoxCount.ToString("F2") + "%";
        Info.transform.FindChild("wTouchCount").GetComponent<UILabel>().text = WeaponCount.ToString("F2") + "%";
        Info.transform.FindChild("FeverCount").GetComponent<UILabel>().text = FeverCount.ToString("F2") + "%";

        // Shows the gain from the next level as next minus current, e.g. 1.75 - 1.50 gives
        // "0.25%". At level 40 it shows MAX and zero gains.
        if (UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel + 1 <= 40)
        {
            BoxLevelData nextLevelData = DataReader.Instance.GetBoxLevelData(UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel + 1, UserData.bLevel[UserData.PromoteBoxIndex].BoxID);
            Info.transform.FindChild("NextInfo/LvLabel").GetComponent<UILabel>().text = "Lv." + (UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel + 1);
            Info.transform.FindChild("NextInfo/bTouchCount").GetComponent<UILabel>().text = (nextLevelData.BoxTouchCount - levelData.BoxTouchCount).ToString("F2") + "%";
            Info.transform.FindChild("NextInfo/wTouchCount").GetComponent<UILabel>().text = (nextLevelData.WeaponTouchCount - levelData.WeaponTouchCount).ToString("F2") + "%";
            Info.transform.FindChild("NextInfo/FeverCount").GetComponent<UILabel>().text = (nextLevelData.FeverCritical - levelData.FeverCritical).ToString("F2") + "%";
        }
        else
        {
            Info.transform.FindChild("NextInfo/LvLabel").GetComponent<UILabel>().text = "Lv.MAX";
            Info.transform.FindChild("NextInfo/bTouchCount").GetComponent<UILabel>().text = "0.00%";
            Info.transform.FindChild("NextInfo/wTouchCount").GetComponent<UILabel>().text = "0.00%";
            Info.transform.FindChild("NextInfo/FeverCount").GetComponent<UILabel>().text = "0.00%";
        }
    }

    // 이펙트 이미지에 다음 승급 아이템에 해당하는 이미지를 씌우는 함수.
    public void NextItem()
    {
        BoxLevelData next = null;
        // Linear scan for the first entry with the same BoxType (not BoxID), a level above the
        // current one and ItemType 1. It takes the first match in list order.
        for(int i = 0; i < DataReader.Instance.BoxLevelDataList.Count; i++)
        {
            if(UserData.bLevel[UserData.PromoteBoxIndex].BoxType == DataReader.Instance.BoxLevelDataList[i].BoxType)
            {
                if (UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel < DataReader.Instance.BoxLevelDataList[i].BoxLevel)
                {
                    if(DataReader.Instance.BoxLevelDataList[i].ItemType == 1)
                    {
                        next = DataReader.Instance.BoxLevelDataList[i];
                        break;
                    }
                }
            }
        }

        // With no later reward item, the level text is emptied and the sprite is hidden.
        if(next == null)
        {
            Next.transform.FindChild("Level").GetComponent<UILabel>().text = string.Empty;
            Next.transform.FindChild("Item").GetComponent<UISprite>().enabled = false;
        }
        else
        {
            Next.transform.FindChild("Level").GetComponent<UILabel>().text = "Lv." + next.BoxLevel;
            Next.transform.FindChild("Item").GetComponent<UISprite>().enabled = true;
            Next.transform.FindChild("Item").GetComponent<UISprite>().spriteName = DataReader.Instance.GetPromoteItemData(next.ItemIndex).Image;
        }
    }

    // 승급 아이템을 얻었을 때 리스트에 추가해 주는 함수.
    public void LevelUpItem()
    {
        // Same scan as NextItem but on an equal level, so it grants the reward tied to the box's
        // current level. The break allows at most one grant and one popup per call.
        for(int i = 0; i < DataReader.Instance.BoxLevelDataList.Count; i++)
        {
            if(UserData.bLevel[UserData.PromoteBoxIndex].BoxType == DataReader.Instance.BoxLevelDataList[i].BoxType)
            {
                if (UserData.bLevel[UserData.PromoteBoxIndex].BoxLevel == DataReader.Instance.BoxLevelDataList[i].BoxLevel)
                {
                    if (DataReader.Instance.BoxLevelDataList[i].ItemType == 1)
                    {
                        DataManager.GetPromoteItem(DataReader.Instance.BoxLevelDataList[i].ItemIndex);
                        PopupControl.Instance.PromoteItemPopup();
                        break;
                    }
                }
            }
        }
    }

    // ================================================= 보유상자 아이템 리스트 시작 ================================
    // 아이템 목록 설정.
    private void BoxItemListSetting()
    {
        for (int i = 0; i < UserData.PromoteItemList.Count; i++)
        {
            PromoteItemData itemData = DataReader.Instance.GetPromoteItemData(UserData.PromoteItemList[i].ID);
            GameObject bnObj = NGUITools.AddChild(BoxItemGrid.gameObject, BoxItem);
            // The row name carries the item ID; BoxItemSelect parses it back with int.Parse.
            bnObj.name = itemData.ID.ToString();

            // With five items or fewer, dragging is turned off so the list does not scroll; with
            // more, each row is tied to the scroll view.
            if (UserData.PromoteItemList.Count <= 5)
                bnObj.GetComponent<UIDragScrollView>().enabled = false;
            else
                bnObj.GetComponent<UIDragScrollView>().scrollView = BoxItemSV;

            SetBoxItemUI(bnObj, itemData);

            UIEventListener.Get(bnObj).onClick = BoxItemSelect;
            BoxItemList.Add(bnObj);
        }

        // 슬롯도 이벤트 추가.
        for(int i = 0; i < GameSceneScript.Instance.PromoteEquipSlotList.Length; i++)
        {
            // Each slot receives the equipped item ID from this box's piSlot at the same index, so
            // piSlot needs at least as many entries as there are slots.
            UIEventListener.Get(GameSceneScript.Instance.PromoteEquipSlotList[i].gameObject).onClick = BoxItemSlotClick;
            GameSceneScript.Instance.PromoteEquipSlotList[i].GetComponent<PromoteItemSlotSc>().ID = UserData.bLevel[UserData.PromoteBoxIndex].piSlot[i].ID;
        }

        // Makes the grid lay out the rows just added.
        BoxItemGrid.repositionNow = true;
        BoxItemGrid.Reposition();
    }
    
    // ScrollView 초기화.
    private void InitBoxItemList()
    {
        // Unity's Destroy is deferred to the end of the frame; the field gets a new empty list
        // right away.
        for (int i = 0; i < BoxItemList.Count; i++)
            Destroy(BoxItemList[i]);

        BoxItemList = new List<GameObject>();
    }

    // 눌렀을 때 아이템 정보 재설정.
    private void ReSetInfo()
    {
        // Reapplies data to existing rows by index, so PromoteItemList must have the same count
        // and order as when the rows were built.
        for (int i = 0; i < UserData.PromoteItemList.Count; i++)
        {
            PromoteItemData itemData = DataReader.Instance.GetPromoteItemData(UserData.PromoteItemList[i].ID);
         
            SetBoxItemUI(BoxItemList[i], itemData);
        }

        BoxItemGrid.repositionNow = true;
        BoxItemGrid.Reposition();
    }

    // UI에 정보를 입력해 주는 함수.
    private void SetBoxItemUI(GameObject obj, PromoteItemData data)
    {
        obj.transform.FindChild("Item").GetComponent<UISprite>().spriteName = data.Image;
        obj.transform.FindChild("Name").GetComponent<UILabel>().text = data.Name;
        // Every refresh hides the selection highlight, even though SelectBoxItem itself is left
        // unchanged.
        obj.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;

        // Types 1 to 4 choose the type icon; any other value leaves the prefab's sprite as it is.
        if(data.Type == 1)
        {
            obj.transform.FindChild("Type").GetComponent<UISprite>().spriteName = "L_icon_01";
        }
        else if(data.Type == 2)
        {
            obj.transform.FindChild("Type").GetComponent<UISprite>().spriteName = "F_icon_01";
        }
        else if(data.Type == 3)
        {
            obj.transform.FindChild("Type").GetComponent<UISprite>().spriteName = "T_icon_01";
        }
        else if(data.Type == 4)
        {
            obj.transform.FindChild("Type").GetComponent<UISprite>().spriteName = "R_icon_01";
        }

        // The Equip marker shows if any owned box has this item in any slot, not just the box
        // being promoted.
        obj.transform.FindChild("Equip").gameObject.SetActive(false);
        for(int i = 0; i < UserData.bLevel.Count; i++)
        {
            for(int j = 0; j < UserData.bLevel[i].piSlot.Count; j++)
            {
                if(UserData.bLevel[i].piSlot[j].ID == data.ID)
                {
                    obj.transform.FindChild("Equip").gameObject.SetActive(true);
                }
            }
        }
    }
    
    // 아이템 목록을 선택했을 때 호출 함수.
    private void BoxItemSelect(GameObject obj)
    {
        bool SetItemCheck = true;

        // 이미 세팅된 아이템인지 확인.
        for(int i = 0; i < UserData.bLevel.Count; i++)
        {
            // Checks exactly four slots per box, so every piSlot needs at least four entries.
            // Items already equipped anywhere cannot be selected.
            for (int j = 0; j < 4; j++)
            {
                if (UserData.bLevel[i].piSlot[j].ID == DataReader.Instance.GetPromoteItemData(int.Parse(obj.name)).ID)
                {
                    SetItemCheck = false;
                }
            }
        }

        if(SetItemCheck)
        {
            // 선택한 아이템 체크.
            if (SelectBoxItem != null)
            {
                // Clicking a different row moves the highlight there; clicking the selected row
                // again deselects it.
                if (int.Parse(obj.name) != SelectBoxItem.GetComponent<PromoteItemPrefabSc>().ID)
                {
                    SelectBoxItem.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
                    SelectBoxItem = obj;
                    SelectBoxItem.GetComponent<PromoteItemPrefabSc>().ID = int.Parse(obj.name);
                    SelectBoxItem.transform.FindChild("Select").GetComponent<UISprite>().enabled = true;
                }
                else
                {
                    SelectBoxItem.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
                    SelectBoxItem = null;
                }
            }
            else
            {
                SelectBoxItem = obj;
                SelectBoxItem.GetComponent<PromoteItemPrefabSc>().ID = int.Parse(obj.name);
                SelectBoxItem.transform.FindChild("Select").GetComponent<UISprite>().enabled = true;
            }

            // 장비창에 선택창을 이펙트표시.
            if (SelectBoxItem != null)
            {
                // Highlights only the equip slots whose Type matches the selected item's type.
                PromoteItemData itemData = DataReader.Instance.GetPromoteItemData(SelectBoxItem.GetComponent<PromoteItemPrefabSc>().ID);
                for (int i = 0; i < GameSceneScript.Instance.PromoteEquipSlotList.Length; i++)
                {
                    if (GameSceneScript.Instance.PromoteEquipSlotList[i].GetComponent<PromoteItemSlotSc>().Type == itemData.Type)
                        GameSceneScript.Instance.PromoteEquipSlotList[i].transform.FindChild("Select").gameObject.SetActive(true);
                    else
                        GameSceneScript.Instance.PromoteEquipSlotList[i].transform.FindChild("Select").gameObject.SetActive(false);
                }
            }
            // NULL인 경우 장비창에 아무것도 표시.
            else
            {
                for (int i = 0; i < GameSceneScript.Instance.PromoteEquipSlotList.Length; i++)
                {
                    GameSceneScript.Instance.PromoteEquipSlotList[i].transform.FindChild("Select").gameObject.SetActive(false);
                }
            }
        }
    }

    // 장비창의 슬롯을 눌렀을 때 호출 되는 함수.
    public void BoxItemSlotClick(GameObject obj)
    {
        if (SelectBoxItem == null)
        {
            // Without a selection the slot gets null.
            obj.GetComponent<PromoteItemSlotSc>().UISetInfo(null);
        }
        else
        {
            PromoteItemData itemData = DataReader.Instance.GetPromoteItemData(SelectBoxItem.GetComponent<PromoteItemPrefabSc>().ID);

            // After the slot receives the item, every row is refreshed, which recomputes the Equip
            // markers from the slot data in UserData.bLevel.
            obj.GetComponent<PromoteItemSlotSc>().UISetInfo(itemData);
            ReSetInfo();
        }
    }
    // ================================================= 보유상자 아이템 리스트 끝 ===================================

    // 플레이 중인 상자 이미지 표시.
    private void SetBoxImage()
    {
        // IDs from 1000 to 1009 pick BoxAtlas_0 to BoxAtlas_9, e.g. 1003 gives BoxAtlas_3. Any
        // other ID keeps the current atlas, but the sprite name is still set.
        int BoxID = UserData.bLevel[UserData.PromoteBoxIndex].BoxID;

        if(BoxID - 1000 == 0)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_0;
        }
        else if (BoxID - 1000 == 1)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_1;
        }
        else if (BoxID - 1000 == 2)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_2;
        }
        else if (BoxID - 1000 == 3)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_3;
        }
        else if (BoxID - 1000 == 4)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_4;
        }
        else if (BoxID - 1000 == 5)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_5;
        }
        else if (BoxID - 1000 == 6)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_6;
        }
        else if (BoxID - 1000 == 7)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_7;
        }
        else if (BoxID - 1000 == 8)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_8;
        }
        else if (BoxID - 1000 == 9)
        {
            GameSceneScript.Instance.BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_9;
        }

        GameSceneScript.Instance.BoxImage.spriteName = DataReader.Instance.GetBoxData(BoxID).Image;
    }

    public void LevelUpEffect()
    {
        // 이펙트 애니가 진행중일 경우, 코루틴과 오브젝트를 초기화.
        if (_coroutine != null)
        {
            // A rerun first stops the fade, restores full alpha and hides the effect, so the
            // replay starts from a clean state.
            StopCoroutine("LevelUpAlpha");
            LevelUp.GetComponent<UIPanel>().alpha = 1;
            LevelUp.GetComponent<TweenAlpha>().enabled = false;
            LevelUp.SetActive(false);
        }

        // ===== 보고있지 않아도 애니 시작. =====
        LevelUp.SetActive(true);
        // Name has two TweenScale components, addressed by their order from GetComponents; both
        // restart together.
        LevelUp.transform.FindChild("Name").GetComponents<TweenScale>()[0].ResetToBeginning();
        LevelUp.transform.FindChild("Name").GetComponents<TweenScale>()[0].Play(true);
        LevelUp.transform.FindChild("Name").GetComponents<TweenScale>()[1].ResetToBeginning();
        LevelUp.transform.FindChild("Name").GetComponents<TweenScale>()[1].Play(true);
        // Started by name so StopCoroutine("LevelUpAlpha") can stop it.
        _coroutine = StartCoroutine("LevelUpAlpha");
        // ===================================
    }

    IEnumerator LevelUpAlpha()
    {
        // The effect stays fully visible for 1.5 s, then fades. After one more second the tween is
        // disabled and the object hidden, 2.5 s in all.
        yield return new WaitForSeconds(1.5f);
        LevelUp.GetComponent<TweenAlpha>().ResetToBeginning();
        LevelUp.GetComponent<TweenAlpha>().Play(true);
        yield return new WaitForSeconds(1.0f);
        LevelUp.GetComponent<TweenAlpha>().enabled = false;
        LevelUp.SetActive(false);
    }
}
