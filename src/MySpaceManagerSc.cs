/*
 * Drives a multi-home building screen with three parts: a scrolling inventory grid built from
 * UserData.ItemList, a horizontal row of homes paged by arrow buttons, and a decoration space that
 * opens for a finished home. Each home entry in UserData.MySpaceList moves through Build states.
 * In state 0 the phase's required items are collected and spent. In state 1 taps, manual through
 * TouchBtn or from the AutoPlay coroutine, pass through TouchCheck, which moves UserData.Coin into
 * BuildAccrueSum. State 2 unlocks the space. sMydata is the shared working entry that
 * SetBuildItemInfo and Completion reload from MySpaceList[MyDataIndex], and nearly every method
 * reads it. OnEnable fixes the setup order, and jewel purchases offer shortcuts for either stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MySpaceManagerSc : MonoBehaviour
{
    //게임 매니저 스크립트 인스턴스
    private static MySpaceManagerSc _Instance;
    /// <summary>
    /// Lazy accessor: the first read searches the scene with FindObjectOfType and caches the
    /// result, so it returns null when no MySpaceManagerSc exists yet.
    /// </summary>
    public static MySpaceManagerSc Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(MySpaceManagerSc)) as MySpaceManagerSc;
            }

            return _Instance;
        }
    }

    //윈도우
    public GameObject MySpaceWindow;
    //아이템 프리팹
    public GameObject ItemPrefab;
    //아이템 관리
    public List<GameObject> ItemList = new List<GameObject>();

    public Transform ItemScrollGrid;

    public UIGrid HomeGrid;
    public GameObject HomePrefab;
    public List<GameObject> HomeList = new List<GameObject>();
    public List<GameObject> HomeLineList = new List<GameObject>();
    //Building Item
    public GameObject ItemMovPos;

    public GameObject BuildItem;

    public GameObject OpenBtn;

    public GameObject BuildProgress;
    public Transform BuildProgressChar;

    public GameObject BuildBtn;

    public GameObject BuildToolItem;

    public GameObject AutoTouch;

    public GameObject SlotTool;
    public GameObject SlotToolReBuyBtn;
    public GameObject SlotToolClearBtn;

    public UISprite ToolItemImage;

    public GameObject AutoTool;

    public GameObject TouchBtn;

    /// <summary>
    /// Indexed in step with the current phase's item list: slot i shows item[i], and ImageAniPlay
    /// walks every slot by this array's length.
    /// </summary>
    public GameObject[] BuildSlot = new GameObject[5];

    /// <summary>
    /// Working copy of the home being viewed, reassigned from UserData.MySpaceList[MyDataIndex] by
    /// SetBuildItemInfo and Completion; most price, progress and phase reads go through it.
    /// </summary>
    public UserData.SaveMySpaceData sMydata = new UserData.SaveMySpaceData();

    //결과 연출
    public GameObject Result;
    public TweenPosition ResultBack;
    public TweenPosition ResultLabel;


    //HomeSpace
    public GameObject Space;
    public UISprite SpaceWall;

    public UIGrid SpaceGrid;
    public GameObject SpacePrefab;
    public List<GameObject> SpaceRoom = new List<GameObject>();

    public UIGrid SpaceBgGrid;
    public GameObject SpaceBgPrefab;
    public List<GameObject> SpaceBgRoom = new List<GameObject>();

    public GameObject SelectItem;
    public GameObject SpaceSelectItem;
    public GameObject BackHomeBtn;

    public GameObject LeftArrow;
    public GameObject RightArrow;
    /// <summary>
    /// Index into UserData.MySpaceList and HomeList for the displayed home; only the arrow handlers
    /// change it, and they clamp it to 0 through Count - 1.
    /// </summary>
    public int MyDataIndex = 0;

    public GameObject TrashBoxBtn;


    public GameObject CoinPrefab;
    public GameObject CoinPos;
    public List<GameObject> CoinList = new List<GameObject>();
    /// <summary>
    /// Round-robin cursor into CoinList; CoinAniPlay wraps it to 0 once it reaches the pool size.
    /// </summary>
    public int CoinIndex = 0;

    public GameObject LiftBtn;

    /// <summary>
    /// The five index fields form the visible window used by ListSetActive; the two Check fields
    /// remember the last window so children are only toggled when it moves.
    /// </summary>
    private int CheckListIndex = 0;               //체크할 리스트 인덱스
    private int MinListIndex = 0;                 //최소 리스트 인덱스
    private int MinCheckIndex = 0;                //최소체크 인덱스
    private int MaxCheckIndex = 0;                //최대체크 인덱스
    /// <summary>
    /// Starts at 9 so that during CreateItem every item added beyond the ninth has its children
    /// hidden before the first ListSetActive pass.
    /// </summary>
    private int MaxListIndex = 9;                 //최대 리스트 인덱스

    /// <summary>
    /// Guard for OpenBtnClick so only one ImageAniPlay item-consumption sequence runs at a time;
    /// cleared at the end of that coroutine.
    /// </summary>
    private bool BtnClick = false;

    //자동 터치
    public AUTOSTATE AutoState;
    /// <summary>
    /// Seconds of auto-touch consumed so far; AutoPlay runs while this is below
    /// DataManager.AutoInfo(1, UserData.AutoLevel), so setting it to that limit ends the loop after
    /// its current step.
    /// </summary>
    public float TouchTime = 0;               //터치 시간
    /// <summary>
    /// When true, AutoPlay and AutoBarUI keep looping frame by frame without tapping or draining
    /// the bar.
    /// </summary>
    public bool isStop = false;               //자동 정지
    private int AutoCount = 0;

    public enum AUTOSTATE
    {
        NONE = 0,
        AUTO,
    }

    /// <summary>
    /// Blocks arrow clicks until ReSetBuildItem runs 0.5 s later, matching the HomeMove slide time.
    /// </summary>
    private bool BtnMove = false;

    public GameObject CoinFontPos;
    public GameObject CoinFontPrefab;
    public List<GameObject> CoinFontList = new List<GameObject>();
    /// <summary>
    /// Cursor into the floating-number pool of up to 10 objects used by CreateEffect; wraps to 0 at
    /// 10.
    /// </summary>
    public int CoinFontIndex = 0;

    void Start()
    {

    }

    /// <summary>
    /// Re-evaluates the visible inventory window every frame so children of off-screen items stay
    /// disabled while scrolling.
    /// </summary>
    void Update()
    {
        //스크롤 제한
        ListSetActive();
    }

    /// <summary>
    /// Panels start parked at local y 100, the same off position ItemInfoAniPlay and
    /// ProgressInfoAniPlay use, so the later slide-in tweens begin from a known place.
    /// </summary>
    void OnEnable()
    {
        BuildItem.transform.localPosition = new Vector3(0, 100, 0);
        BuildProgress.transform.localPosition = new Vector3(0, 100, 0);
        BuildProgressChar.GetComponent<MySpaceChar>().AniState = MySpaceChar.ANISTATE.NONE;

        //Init
        TouchTime = 0;
        // Order matters: Init clears auto state before any UI is rebuilt, SetHome creates HomeList
        // and HomeLineList that later effects and coroutines index by MyDataIndex, and Completion
        // runs last so the jewel buttons reflect the freshly loaded sMydata.
        Init();
        MoveUpWindow();
        CreateItem();
        SetHome();
        SetBuildItem();
        SetArrow();
        Completion();
    }

    /// <summary>
    /// Resets the auto-touch button, its bar, the trash button and the coin pool. A non-zero
    /// TouchTime means an AutoPlay loop may be running, so it is pushed to the limit to make that
    /// loop finish; OnEnable zeroes TouchTime first, so enabling skips this.
    /// </summary>
    public void Init()
    {
        AutoState = AUTOSTATE.NONE;
        if (TouchTime != 0)
        {
            TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
        }

        // Restores the idle auto sprite and hides the running indicator and progress bar.
        AutoTouch.GetComponent<UISprite>().spriteName = "auto_1";
        AutoTouch.transform.FindChild("Enable").gameObject.SetActive(false);

        AutoTouch.transform.FindChild("bar").GetComponent<UISprite>().fillAmount = 0;

        SetTrash(false);

        for (int i = 0; i < CoinList.Count; i++)
        {
            // Pooled coins are hidden but kept for reuse by CoinAniPlay.
            CoinList[i].SetActive(false);
        }
    }

    //아이템 리스트 생성
    public void CreateItem()
    {
        // Inventory rebuild: every existing grid entry is destroyed, then one is created for each
        // UserData.ItemList entry with a non-zero Count. The object is named with the item ID so
        // other handlers can recover the ID with int.Parse(obj.name).
        DestroyList();

        for (int i = 0; i < UserData.ItemList.Count; i++)
        {
            if (UserData.ItemList[i].Count != 0)
            {
                GameObject obj = NGUITools.AddChild(ItemScrollGrid.gameObject, ItemPrefab);
                obj.name = UserData.ItemList[i].ID.ToString();
                obj.GetComponent<MySpaceItemPrefabSc>().SetItem(UserData.ItemList[i].ID);
                obj.GetComponent<UIDragScrollView>().scrollView = ItemScrollGrid.parent.GetComponent<UIScrollView>();

                ItemList.Add(obj);

                // Once the list holds more entries than MaxListIndex, each newly added item has
                // its active children switched off; ListSetActive switches them back on when the
                // item scrolls into the window.
                if (ItemList.Count > MaxListIndex)
                {
                    for (int s = 0; s < ItemList[ItemList.Count - 1].transform.childCount; s++)
                    {
                        if (ItemList[ItemList.Count - 1].transform.GetChild(s).gameObject.activeSelf)
                        {
                            ItemList[ItemList.Count - 1].transform.GetChild(s).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        // With fewer than 8 entries the whole list fits, so dragging is turned off per item here
        // and the scroll view itself is disabled below.
        if (ItemList.Count < 8)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].GetComponent<UIDragScrollView>().enabled = false;
            }
        }

        // An existing SpringPanel is re-enabled with target zero so the scroll panel springs back
        // to its starting position after the rebuild.
        if (ItemScrollGrid.parent.gameObject.GetComponent<SpringPanel>() != null)
        {
            ItemScrollGrid.parent.gameObject.GetComponent<SpringPanel>().enabled = true;
            ItemScrollGrid.parent.gameObject.GetComponent<SpringPanel>().target = Vector3.zero;

        }

        if (ItemList.Count < 8)
        {
            ItemScrollGrid.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            ItemScrollGrid.parent.gameObject.GetComponent<UIScrollView>().enabled = true;
        }

        // Reposition lays out the new children at once; repositionNow also requests a layout on
        // the grid's next update.
        ItemScrollGrid.GetComponent<UIGrid>().Reposition();
        ItemScrollGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    //리스트 조건 체크
    private void ListSetActive()
    {
        // Leftmost visible item index, taking 100 units of panel offset per item. Example: panel x
        // = -450 gives -(int)(-450) / 100 = 4.
        CheckListIndex = -(int)ItemScrollGrid.parent.transform.localPosition.x / 100;

        //최소
        MinListIndex = CheckListIndex - 2;
        // The minimum is two items before the leftmost one, capped so at least nine items fit
        // before the end and floored at 0. Example: with 20 items and CheckListIndex 4 it is 2;
        // with 5 items, 2 becomes -4 and then 0.
        if (MinListIndex > ItemList.Count - 9) MinListIndex = ItemList.Count - 9;
        if (MinListIndex < 0) MinListIndex = 0;

        //최대
        MaxListIndex = CheckListIndex + 9;
        // The maximum is nine items past the leftmost, capped at the list count but never below 9.
        // Example: 20 items gives 13; 5 items gives 9.
        if (MaxListIndex > ItemList.Count) MaxListIndex = ItemList.Count;
        if (MaxListIndex < 9) MaxListIndex = 9;

        // Children are only toggled when the window changes, not every frame.
        if (MinCheckIndex != MinListIndex || MaxCheckIndex != MaxListIndex)
        {
            MinCheckIndex = MinListIndex;
            MaxCheckIndex = MaxListIndex;

            for (int i = 0; i < ItemList.Count; i++)
            {
                // Both bounds are inclusive, so a window of 2..13 keeps twelve items drawn.
                if (i >= MinListIndex && i <= MaxListIndex)
                {
                    for (int j = 0; j < ItemList[i].transform.childCount; j++)
                    {
                        if (!ItemList[i].transform.GetChild(j).gameObject.activeSelf)
                        {
                            ItemList[i].transform.GetChild(j).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < ItemList[i].transform.childCount; j++)
                    {
                        if (ItemList[i].transform.GetChild(j).gameObject.activeSelf)
                        {
                            ItemList[i].transform.GetChild(j).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    //리스트 갱신
    public void ReCreateItem()
    {
        // Refreshes every grid entry from current counts. Entries whose count reached 0 are
        // destroyed and removed, and i-- re-examines the index that the next entry has shifted
        // into.
        for (int i = 0; i < ItemList.Count; i++)
        {
            int id = ItemList[i].GetComponent<MySpaceItemPrefabSc>().ItemID;
            UserData.SaveItemData iData = UserData.GetItem(id);
            if (iData.Count > 0)
            {
                ItemList[i].GetComponent<MySpaceItemPrefabSc>().SetItem(id);
            }
            else
            {
                GameObject iObj = ItemList[i];
                ItemList.RemoveAt(i);
                Destroy(iObj);
                i--;
            }
        }

        // Drag is re-enabled here once the list reaches 8 entries, unlike CreateItem, which only
        // disables it.
        if (ItemList.Count < 8)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].GetComponent<UIDragScrollView>().enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].GetComponent<UIDragScrollView>().enabled = true;
            }
        }

        // Slot counts and jewel prices depend on inventory, so both are recomputed after every
        // inventory change.
        SetBuildItemInfo();
        Completion();

        ItemScrollGrid.GetComponent<UIGrid>().Reposition();
        ItemScrollGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    //리스트 생성(임시)
    public void AddCreateItem(string ItemID)
    {
        // Moves the placed decoration held in SpaceSelectItem back to the inventory. The count is
        // read before AddItem, so a count of zero or less means ReCreateItem had removed the grid
        // entry and a new one must be created.
        int itemcount = UserData.GetItem(int.Parse(ItemID)).Count;

        // SetItem here still sees the old count; the ReCreateItem call at the end refreshes the
        // entry after AddItem.
        if (itemcount <= 0)
        {
            GameObject obj = NGUITools.AddChild(ItemScrollGrid.gameObject, ItemPrefab);
            obj.name = ItemID;
            obj.GetComponent<MySpaceItemPrefabSc>().SetItem(int.Parse(ItemID));
            obj.GetComponent<UIDragScrollView>().scrollView = ItemScrollGrid.parent.GetComponent<UIScrollView>();

            ItemList.Add(obj);
        }

        UserData.AddItem(int.Parse(ItemID));

        // Requires SpaceSelectItem to be set; LiftBtnClick checks this before calling. The placed
        // slot is cleared by asking the item for the index that holds this ID.
        MySpaceItemSc space = Instance.SpaceSelectItem.GetComponent<MySpaceItemSc>();
        space.Select.SetActive(false);
        space.DestroyEquipSlotItemID(space.GetListIndexID(ItemID));
        SetSpaceListLine(false);

        // Clearing the selection before ReCreateItem leaves LiftIcon and TrashBoxBtnClick with
        // nothing selected.
        SpaceSelectItem = null;
        SetTrash(false);
        ReCreateItem();
    }

    //아이템 삭제
    public void DestroyList()
    {
        // Destroys every grid entry and swaps in a fresh list, so ItemList never holds destroyed
        // objects afterwards.
        for (int i = 0; i < ItemList.Count; i++)
        {
            Destroy(ItemList[i]);
        }
        ItemList = new List<GameObject>();
    }

    //Building
    public void SetBuildItem()
    {
        // Reloads the current home and lays out the panels for its Build state: 0 slides the item
        // panel in and the progress panel out, 1 slides the progress panel in, and any other value
        // slides the item panel out and wires the back-home button.
        SetBuildItemInfo();

        if (sMydata.Build == 0)
        {
            ItemInfoAniPlay(true);
            ProgressInfoAniPlay(false);
            StartCoroutine(BuildToolItemSetActive(false, 0f));
        }
        else if (sMydata.Build == 1)
        {
            // ProgressInfoAniPlay(true) already schedules showing the tool after 0.5 s; the extra
            // call with 0 s shows it immediately.
            ProgressInfoAniPlay(true);

            StartCoroutine(BuildToolItemSetActive(true, 0f));

        }
        else
        {
            ItemInfoAniPlay(false);
            StartCoroutine(BuildToolItemSetActive(false, 0f));
            SetBackHomeBtn();
        }
    }
    //BuildItem..정보 세팅 (.. or icon, milestone bar)
    public void SetBuildItemInfo()
    {
        // Slots are only filled in Build state 0. A slot whose Item_ID is 0 is hidden, and the
        // rest show owned/required counts for the current phase.
        sMydata = UserData.MySpaceList[MyDataIndex];

        if (sMydata.Build == 0)
        {
            for (int i = 0; i < sMydata.data[sMydata.BuildPhase].item.Count; i++)
            {
                if (sMydata.data[sMydata.BuildPhase].item[i].Item_ID == 0)
                {
                    BuildSlot[i].SetActive(false);
                    continue;
                }
                else
                {
                    BuildSlot[i].SetActive(true);
                    SetBulidItem(BuildSlot[i],
                                 sMydata.data[sMydata.BuildPhase].item[i].Item_ID,
                                 sMydata.data[sMydata.BuildPhase].item[i].Item_Count);
                    // SetOpenBtn checks the whole phase on every call, so the button ends up
                    // reflecting all slots once the loop finishes.
                    SetOpenBtn(sMydata.data[sMydata.BuildPhase].item[i].Item_ID);
                }
            }
        }

    }
    /// <summary>
    /// Recreates one home object per MySpaceList entry. Each home's image and shadow use the first
    /// phase's Image sprite, scaled 3.5 times after snapping. Example: a 100x80 sprite becomes
    /// 350x280.
    /// </summary>
    public void SetHome()
    {
        DestroyHomeList();

        for (int i = 0; i < UserData.MySpaceList.Count; i++)
        {
            MySpaceData mydata = UserData.MySpaceList[i].data[0];
            HomeList.Add(NGUITools.AddChild(HomeGrid.gameObject, HomePrefab));
            // The lock-line group is looked up as a child named "Line/Home0" plus the index;
            // HomeLineList keeps a reference beside HomeList at the same index.
            HomeLineList.Add(HomeList[i].transform.FindChild("Line/Home0" + i).gameObject);

            UISprite HomeSprite = HomeList[i].transform.FindChild("HomeImage").GetComponent<UISprite>();
            UISprite HomeSpriteShadow = HomeList[i].transform.FindChild("HomeImage/HomeShadow").GetComponent<UISprite>();
            HomeSprite.spriteName = mydata.Image;
            GameManager.UISpriteSnap(HomeSprite.gameObject);
            HomeSprite.width = (int)(HomeSprite.width * 3.5f);
            HomeSprite.height = (int)(HomeSprite.height * 3.5f);

            // The dark shadow overlay stays on until the home reaches Build state 2.
            if (UserData.MySpaceList[i].Build != 2)
            {
                HomeSpriteShadow.gameObject.SetActive(true);
            }
            else
            {
                HomeSpriteShadow.gameObject.SetActive(false);
            }

            HomeSpriteShadow.spriteName = mydata.Image;
            GameManager.UISpriteSnap(HomeSpriteShadow.gameObject);
            HomeSpriteShadow.width = (int)(HomeSpriteShadow.width * 3.5f);
            HomeSpriteShadow.height = (int)(HomeSpriteShadow.height * 3.5f);

            SetHomeBtn(HomeList[i], UserData.MySpaceList[i]);
            SetHomeLockLine(UserData.MySpaceList[i], i);

            float W = HomeSprite.width;
            float H = HomeSprite.height;

            // The collider covers the scaled sprite, with its centre at half height so it spans
            // 0..H on y. Example: 350x280 gives centre (0, 140, -5) and size (350, 280, 0).
            HomeList[i].GetComponent<BoxCollider>().center = new Vector3(0, H / 2, -5);
            HomeList[i].GetComponent<BoxCollider>().size = new Vector3(W, H, 0);

        }

        HomeGrid.Reposition();
        HomeGrid.repositionNow = true;

        // The decoration space starts hidden; HomeBtnClick opens it.
        Space.SetActive(false);
    }
    /// <summary>
    /// Line objects are children of the home objects but are held in their own list, so both lists
    /// are destroyed and replaced.
    /// </summary>
    public void DestroyHomeList()
    {
        for (int i = 0; i < HomeList.Count; i++)
        {
            Destroy(HomeList[i]);
        }
        for (int i = 0; i < HomeLineList.Count; i++)
        {
            Destroy(HomeLineList[i]);
        }

        HomeList = new List<GameObject>();
        HomeLineList = new List<GameObject>();
    }
    /// <summary>
    /// Fills one build slot: item sprite, an "owned/required" label such as "3/5", and a grade
    /// display. Grade 101 shows a medal and returns early; 100 shows neither stars nor medal; any
    /// other value lights that many of five stars.
    /// </summary>
    public void SetBulidItem(GameObject item, int ID, int Count)
    {
        ItemData iData = DataReader.Instance.GetItemData(ID);
        UserData.SaveItemData uData = UserData.ItemDic[ID];

        item.transform.FindChild("Image").GetComponent<UISprite>().spriteName = iData.Image;
        item.transform.FindChild("Count").GetComponent<UILabel>().text = uData.Count + "/" + Count;

        if (iData.Grade == 101)
        {
            item.transform.FindChild("EmptyStar").gameObject.SetActive(false);
            item.transform.FindChild("Medal").gameObject.SetActive(true);
            return;
        }

        if (iData.Grade == 100)
        {
            item.transform.FindChild("EmptyStar").gameObject.SetActive(false);
            item.transform.FindChild("Medal").gameObject.SetActive(false);
        }
        else
        {
            item.transform.FindChild("EmptyStar").gameObject.SetActive(true);
            item.transform.FindChild("Medal").gameObject.SetActive(false);
            // Star_1..Star_5 are switched by comparing against Grade. Example: Grade 3 turns
            // Star_1..Star_3 on and Star_4, Star_5 off.
            for (int i = 0; i < 5; i++)
            {
                if (i < iData.Grade)
                {
                    item.transform.FindChild("EmptyStar/Star_" + (i + 1)).gameObject.SetActive(true);
                }
                else
                {
                    item.transform.FindChild("EmptyStar/Star_" + (i + 1)).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// For unfinished homes (Build 0 or 1) the lock lines are redrawn. The loop count comes from
    /// the Phase value of the last phase entry, and lines for phases already passed are hidden.
    /// Example: Phase 3 with BuildPhase 1 hides Line00 and shows Line01 and Line02.
    /// </summary>
    public void SetHomeLockLine(UserData.SaveMySpaceData msData, int index)
    {
        if (msData.Build == 0 || msData.Build == 1)
        {
            HomeLineList[index].SetActive(true);
            for (int i = 0; i < msData.data[msData.data.Count - 1].Phase; i++)
            {
                if (i < msData.BuildPhase)
                {
                    HomeLineList[index].transform.FindChild("Line0" + i).gameObject.SetActive(false);
                }
                else
                {
                    HomeLineList[index].transform.FindChild("Line0" + i).gameObject.SetActive(true);
                }
            }

            SetHomeLockShaodw(msData, index);
        }
        else
        {
            // Finished homes show no lock lines at all.
            HomeLineList[index].SetActive(false);
        }

    }

    /// <summary>
    /// Sets how much of the home stays shadowed, using the height of the most recently unlocked
    /// line. Example: that line at local y 140 on a 280-high shadow gives fill 1 - 0.5 = 0.5.
    /// BuildPhase 0 keeps fill 1, and BuildPhase equal to data.Count gives 0.
    /// </summary>
    public void SetHomeLockShaodw(UserData.SaveMySpaceData msData, int index)
    {
        UISprite Img = HomeList[index].transform.FindChild("HomeImage/HomeShadow").GetComponent<UISprite>();
        float fill = 1;

        if (msData.BuildPhase - 1 >= 0)
        {
            fill = 1 - (HomeLineList[index].transform.FindChild("Line0" + (msData.BuildPhase - 1)).localPosition.y / Img.height);

            if (msData.BuildPhase == msData.data.Count) fill = 0;
        }

        Img.fillAmount = fill;
    }

    /// <summary>
    /// Counts phase items whose owned count meets the requirement. The open button is lit and wired
    /// to OpenBtnClick only when every item is met; otherwise its click handler is removed.
    /// </summary>
    public void SetOpenBtn(int ID)
    {
        int Count = 0;

        for (int i = 0; i < sMydata.data[sMydata.BuildPhase].item.Count; i++)
        {
            UserData.SaveItemData uData = UserData.ItemDic[sMydata.data[sMydata.BuildPhase].item[i].Item_ID];
            if (uData.Count >= sMydata.data[sMydata.BuildPhase].item[i].Item_Count)
            {
                Count++;
            }
        }


        if (sMydata.data[sMydata.BuildPhase].item.Count == Count)
        {
            OpenBtn.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "common_02";
            OpenBtn.transform.FindChild("Label_on").gameObject.SetActive(true);
            OpenBtn.transform.FindChild("Label_off").gameObject.SetActive(false);
            UIEventListener.Get(OpenBtn).onClick = OpenBtnClick;
        }
        else
        {
            OpenBtn.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "common_03";
            OpenBtn.transform.FindChild("Label_on").gameObject.SetActive(false);
            OpenBtn.transform.FindChild("Label_off").gameObject.SetActive(true);
            UIEventListener.Get(OpenBtn).onClick = null;
        }
    }

    /// <summary>
    /// Lights the build button and wires BuildBtnClick once accrued coins reach the phase
    /// BuildPrice; otherwise the handler is cleared.
    /// </summary>
    public void SetBuildBtn()
    {
        if (sMydata.BuildAccrueSum >= sMydata.data[sMydata.BuildPhase].BuildPrice)
        {
            BuildBtn.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "common_02";
            BuildBtn.transform.FindChild("Label_on").gameObject.SetActive(true);
            BuildBtn.transform.FindChild("Label_off").gameObject.SetActive(false);
            UIEventListener.Get(BuildBtn).onClick = BuildBtnClick;
        }
        else
        {
            BuildBtn.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "common_03";
            BuildBtn.transform.FindChild("Label_on").gameObject.SetActive(false);
            BuildBtn.transform.FindChild("Label_off").gameObject.SetActive(true);
            UIEventListener.Get(BuildBtn).onClick = null;
        }
    }
    /// <summary>
    /// Starts the animated consumption of the phase items; BtnClick ignores repeat clicks until
    /// ImageAniPlay finishes.
    /// </summary>
    public void OpenBtnClick(GameObject obj)
    {
        if (!BtnClick)
        {
            BtnClick = true;
            StartCoroutine(ImageAniPlay());
        }
    }
    /// <summary>
    /// Only opens the confirmation popup; the jewel charge for completing the items happens in
    /// OpenImmediateCommit.
    /// </summary>
    public void CompletionOpenBtnClick(GameObject obj)
    {
        PopupControl.Instance.ImmediateCommitPopup();
    }
    /// <summary>
    /// Jewel price to finish collecting: CollectCompletePrice scaled by the fraction of required
    /// items still missing, with owned counts capped at each requirement. Example: requirements 5
    /// and 5, owned 3 and 9, gives 8/10 covered, so 1000 - (int)(800) = 200.
    /// </summary>
    public void OpenImmediateCommit()
    {
        int SlotItemCount = 0;
        int CheckCount = 0;

        for (int o = 0; o < sMydata.data[sMydata.BuildPhase].item.Count; o++)
        {
            SlotItemCount += sMydata.data[sMydata.BuildPhase].item[o].Item_Count;

            if (UserData.GetItem(sMydata.data[sMydata.BuildPhase].item[o].Item_ID).Count <= sMydata.data[sMydata.BuildPhase].item[o].Item_Count)
            {
                CheckCount += UserData.GetItem(sMydata.data[sMydata.BuildPhase].item[o].Item_ID).Count;
            }
            else
            {
                CheckCount += sMydata.data[sMydata.BuildPhase].item[o].Item_Count;
            }
        }

        int Price = sMydata.data[sMydata.BuildPhase].CollectCompletePrice -
                (int)(sMydata.data[sMydata.BuildPhase].CollectCompletePrice * ((float)CheckCount / (float)SlotItemCount));

        // When affordable, jewels are deducted, GameSceneScript.Instance.EquipCoin is called, and
        // the regular open path then consumes the items. Otherwise the scene's CoinTapState is set
        // and an exception popup is shown.
        if (UserData.Jewel >= Price)
        {
            UserData.Jewel -= Price;
            GameSceneScript.Instance.EquipCoin();
            OpenBtnClick(null);
        }
        else
        {
            GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
            PopupControl.Instance.ExceptionPopup();
        }
    }
    /// <summary>
    /// Also used by CompletionBuildBtnClick; only opens the popup, and BuildImmediateCommit does
    /// the charging.
    /// </summary>
    public void BuildBtnClick(GameObject obj)
    {
        PopupControl.Instance.ImmediateCommitPopup();
    }
    public void BuildImmediateCommit()
    {
        // Jewel cost of the remaining build coins at one jewel per 1000, with accrued coins
        // rounded down to whole thousands. Example: BuildPrice 25000 and 7300 accrued gives 25 - 7
        // = 18.
        int Price = sMydata.data[sMydata.BuildPhase].BuildPrice / 1000 -
                        (int)Math.Floor((float)sMydata.BuildAccrueSum / 1000);
        if (UserData.Jewel < Price)
        {
            GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
            PopupControl.Instance.ExceptionPopup();
            return;
        }
        UserData.Jewel -= Price;
        GameSceneScript.Instance.EquipCoin();

        // On the last phase the home becomes finished (Build 2) and the open animation plays;
        // otherwise BuildHomeLockOpen advances to the next phase.
        if (sMydata.BuildPhase >= sMydata.data.Count - 1)
        {
            sMydata.Build = 2;

            ProgressInfoAniPlay(false);
            StartCoroutine(BuildToolItemSetActive(false, 0f));

            StartCoroutine(BuildHomeOpen());
        }
        else
        {
            StartCoroutine(BuildHomeLockOpen());
        }


    }

    /// <summary>
    /// Pre-checks the same jewel price as BuildImmediateCommit before opening the popup, but
    /// charges nothing itself.
    /// </summary>
    public void CompletionBuildBtnClick(GameObject obj)
    {
        int Price = sMydata.data[sMydata.BuildPhase].BuildPrice / 1000 -
                        (int)Math.Floor((float)sMydata.BuildAccrueSum / 1000);

        if (UserData.Jewel >= Price)
        {
            BuildBtnClick(null);
        }
        else
        {
            GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
            PopupControl.Instance.ExceptionPopup();
        }
    }
    /// <summary>
    /// Finish sequence: after 0.5 s the current phase's lock shakes for 1 s, then the shadow is
    /// reset and hidden, and after 0.2 s more the lines are redrawn (removed, since Build is 2) and
    /// the result banner plays.
    /// </summary>
    private IEnumerator BuildHomeOpen()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject HomeShadow = HomeList[MyDataIndex].transform.FindChild("HomeImage/HomeShadow").gameObject;
        // The lock is found by the phase read from MySpaceList, so this must run before anything
        // advances BuildPhase.
        GameObject Lock = HomeLineList[MyDataIndex].transform.FindChild("Line0" + UserData.MySpaceList[MyDataIndex].BuildPhase + "/Lock").gameObject;
        iTween.ShakePosition(Lock, iTween.Hash("x", 0.03f, "y", 0.01f, "time", 1f));
        yield return new WaitForSeconds(1.2f);

        HomeShadow.transform.localPosition = Vector3.zero;
        HomeShadow.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        SetHomeLockLine(sMydata, MyDataIndex);

        BuildHomeResult();
    }
    /// <summary>
    /// Phase-unlock sequence: the progress panel slides out and the lock shakes, then the phase is
    /// advanced and the collecting UI is rebuilt.
    /// </summary>
    private IEnumerator BuildHomeLockOpen()
    {
        ProgressInfoAniPlay(false);
        yield return new WaitForSeconds(0.5f);
        GameObject Lock = HomeLineList[MyDataIndex].transform.FindChild("Line0" + UserData.MySpaceList[MyDataIndex].BuildPhase + "/Lock").gameObject;
        iTween.ShakePosition(Lock, iTween.Hash("x", 0.03f, "y", 0.01f, "time", 1f));
        yield return new WaitForSeconds(1.2f);

        // The state reset comes after the lock lookup, because that lookup uses the current
        // BuildPhase's line. The new phase starts in collecting state with nothing accrued.
        sMydata.Build = 0;
        sMydata.BuildPhase++;
        sMydata.BuildAccrueSum = 0;

        SetHomeLockLine(sMydata, MyDataIndex);
        SetBuildItem();
        Completion();
    }
    /// <summary>
    /// Replays the first two TweenPosition components on both banner objects, so each is expected
    /// to carry at least two.
    /// </summary>
    private void BuildHomeResult()
    {
        Result.SetActive(true);
        for (int k = 0; k < 2; k++)
        {
            ResultBack.GetComponents<TweenPosition>()[k].ResetToBeginning();
            ResultBack.GetComponents<TweenPosition>()[k].Play(true);

            ResultLabel.GetComponents<TweenPosition>()[k].ResetToBeginning();
            ResultLabel.GetComponents<TweenPosition>()[k].Play(true);
        }
        SetBackHomeBtn();
    }
    /// <summary>
    /// Every home gets the same handler, and the handler acts on MyDataIndex rather than on which
    /// home was clicked.
    /// </summary>
    private void SetHomeBtn(GameObject obj, UserData.SaveMySpaceData msData)
    {
        UIEventListener.Get(obj).onClick = HomeBtnClick;
    }

    private void HomeBtnClick(GameObject obj)
    {
        // The decoration space only opens for a finished home; the home image and arrows are
        // hidden while it is open.
        if (UserData.MySpaceList[MyDataIndex].Build == 2)
        {
            HomeList[MyDataIndex].transform.FindChild("HomeImage").gameObject.SetActive(false);

            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
            Space.SetActive(true);
            SetSpaceWall();
            SetSpaceList();
            SetSpaceBgList();
        }

    }

    private void SetBackHomeBtn()
    {
        UIEventListener.Get(BackHomeBtn).onClick = BackHomeBtnClick;
    }
    /// <summary>
    /// Reverses HomeBtnClick; SetArrowUI brings back only the arrows valid for the current index.
    /// </summary>
    private void BackHomeBtnClick(GameObject obj)
    {
        HomeList[MyDataIndex].transform.FindChild("HomeImage").gameObject.SetActive(true);
        SetArrowUI();
        Space.SetActive(false);
    }
    /// <summary>
    /// Wall size grows 50 units per EquipCount. Example: EquipCount 4 gives 240 x 220.
    /// </summary>
    private void SetSpaceWall()
    {
        SpaceWall.width = 40 + 50 * sMydata.data[sMydata.BuildPhase].EquipCount;
        SpaceWall.height = 20 + 50 * sMydata.data[sMydata.BuildPhase].EquipCount;
    }

    /// <summary>
    /// Builds the decoration room grid: EquipCount cells per row, offset up and left by the count.
    /// Example: 4 gives maxPerLine 4 at (-100, 200).
    /// </summary>
    private void SetSpaceList()
    {
        int EquipCount = sMydata.data[sMydata.BuildPhase].EquipCount;

        SpaceGrid.maxPerLine = EquipCount;
        SpaceGrid.transform.localPosition = new Vector3(-25 * EquipCount, 50 * EquipCount, 0);

        SetSpaceListInit();

        // Creates EquipItemCount cells and reads EquipSlotItemID[i] for each, so that list must
        // hold at least that many entries.
        for (int i = 0; i < sMydata.data[sMydata.BuildPhase].EquipItemCount; i++)
        {
            SpaceRoom.Add(NGUITools.AddChild(SpaceGrid.gameObject, SpacePrefab));
            SpaceRoom[i].SetActive(true);

            SpaceRoom[i].GetComponent<MySpaceItemSc>().SetInfo(sMydata, sMydata.EquipSlotItemID[i], i);
        }

        SetSpaceListLine(false);
        SpaceGrid.Reposition();
        SpaceGrid.repositionNow = true;
    }

    /// <summary>
    /// Toggles the highlight line on every room cell; used to show valid drop targets.
    /// </summary>
    public void SetSpaceListLine(bool state)
    {
        for (int i = 0; i < SpaceRoom.Count; i++)
        {
            SpaceRoom[i].transform.FindChild("Line").gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Enables or disables clicks on every room cell.
    /// </summary>
    public void SetSpaceListCollider(bool state)
    {
        for (int i = 0; i < SpaceRoom.Count; i++)
        {
            SpaceRoom[i].GetComponent<BoxCollider>().enabled = state;
        }
    }

    private void SetSpaceListInit()
    {
        for (int i = 0; i < SpaceRoom.Count; i++)
        {
            Destroy(SpaceRoom[i]);
        }

        SpaceRoom = new List<GameObject>();
    }
    /// <summary>
    /// Background grid row length is a third of EquipCount, rounded down. Example: 7 gives 2. The
    /// cell count comes from EquipSlotBgItemID rather than from phase data.
    /// </summary>
    private void SetSpaceBgList()
    {
        float EquipCount = sMydata.data[sMydata.BuildPhase].EquipCount;
        float Count = (float)Math.Floor(EquipCount / 3);
        SpaceBgGrid.maxPerLine = (int)Count;
        SpaceBgGrid.transform.localPosition = new Vector3(-25 * EquipCount, 50 * EquipCount, 0);

        SetSpaceBgListInit();

        // Each cell gets the background item ID and its index in the list.
        for (int i = 0; i < sMydata.EquipSlotBgItemID.Count; i++)
        {
            SpaceBgRoom.Add(NGUITools.AddChild(SpaceBgGrid.gameObject, SpaceBgPrefab));
            SpaceBgRoom[i].SetActive(true);

            SpaceBgRoom[i].GetComponent<MySpaceItemSc>().SetInfo(sMydata, sMydata.EquipSlotBgItemID[i], i);
        }

        SetSpaceBgListLine(false);
        SpaceBgGrid.Reposition();
        SpaceBgGrid.repositionNow = true;
    }

    public void SetSpaceBgListLine(bool state)
    {
        for (int i = 0; i < SpaceBgRoom.Count; i++)
        {
            SpaceBgRoom[i].transform.FindChild("Line").gameObject.SetActive(state);
        }
    }

    public void SetSpaceBgListCollider(bool state)
    {
        for (int i = 0; i < SpaceBgRoom.Count; i++)
        {
            SpaceBgRoom[i].GetComponent<BoxCollider>().enabled = state;
        }
    }

    private void SetSpaceBgListInit()
    {
        for (int i = 0; i < SpaceBgRoom.Count; i++)
        {
            Destroy(SpaceBgRoom[i]);
        }

        SpaceBgRoom = new List<GameObject>();
    }

    /// <summary>
    /// Removes the full required count of every item in the current phase from the inventory.
    /// </summary>
    private void DeleteBuildItem()
    {
        for (int i = 0; i < sMydata.data[sMydata.BuildPhase].item.Count; i++)
        {
            MySpaceData.Item iData = sMydata.data[sMydata.BuildPhase].item[i];

            UserData.DeleteItem(iData.Item_ID, iData.Item_Count);

        }
    }

    /// <summary>
    /// Consumes the phase items one slot every 0.2 s. Each step deletes the required count,
    /// refreshes slots and inventory, and flies a copy of the slot image to the current lock. After
    /// about 1.7 s the item panel leaves and Build switches to 1.
    /// </summary>
    private IEnumerator ImageAniPlay()
    {
        for (int i = 0; i < BuildSlot.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);

            // Reads item[i] for every BuildSlot entry, so the phase item list is expected to hold
            // at least BuildSlot.Length entries.
            MySpaceData.Item iData = sMydata.data[sMydata.BuildPhase].item[i];

            UserData.DeleteItem(iData.Item_ID, iData.Item_Count);
            SetBuildItemInfo();
            ReCreateItem();

            // The flying image is a copy of the slot's Image child, added under the same slot.
            GameObject Image = NGUITools.AddChild(BuildSlot[i], BuildSlot[i].transform.FindChild("Image").gameObject);

            Hashtable hash = new Hashtable();
            hash.Add("position", HomeLineList[MyDataIndex].transform.FindChild("Line0" + sMydata.BuildPhase + "/Lock").position);
            hash.Add("time", 0.3f);
            // iTween calls MoveEnd on this object with the copy when the 0.3 s move ends, and
            // MoveEnd destroys it.
            hash.Add("onCompleteTarget", gameObject);
            hash.Add("onCompleteParams", Image);
            hash.Add("onComplete", "MoveEnd");
            hash.Add("easetype", iTween.EaseType.easeOutCubic);

            iTween.MoveTo(Image, hash);
        }

        yield return new WaitForSeconds(0.2f);
        ItemInfoAniPlay(false);
        yield return new WaitForSeconds(0.5f);
        BuildUIChange();


        // Released only after BuildUIChange, so the open button cannot restart the sequence
        // mid-animation.
        BtnClick = false;
    }

    public void MoveEnd(GameObject obj)
    {
        Destroy(obj);
    }

    /// <summary>
    /// Switches to tapping state and slides the progress panel in; Completion then shows either the
    /// jewel build button or the plain build button.
    /// </summary>
    private void BuildUIChange()
    {
        sMydata.Build = 1;
        ProgressInfoAniPlay(true);
        Completion();
    }

    /// <summary>
    /// Slides the item panel to local (0,0) to show it or to (0,100) to hide it over 0.5 s.
    /// </summary>
    private void ItemInfoAniPlay(bool state)
    {
        if (state)
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", new Vector3(0, 0, 0));
            hash.Add("islocal", true);
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutCubic);
            iTween.MoveTo(BuildItem, hash);
        }
        else
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", new Vector3(0, 100, 0));
            hash.Add("islocal", true);
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutCubic);
            iTween.MoveTo(BuildItem, hash);
        }
    }

    /// <summary>
    /// Same slide for the progress panel, and the tool item's visibility follows after the 0.5 s
    /// slide.
    /// </summary>
    private void ProgressInfoAniPlay(bool state)
    {
        if (state)
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", new Vector3(0, 0, 0));
            hash.Add("islocal", true);
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutCubic);
            iTween.MoveTo(BuildProgress, hash);
            StartCoroutine(BuildToolItemSetActive(true, 0.5f));
        }
        else
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", new Vector3(0, 100, 0));
            hash.Add("islocal", true);
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutCubic);
            iTween.MoveTo(BuildProgress, hash);
            StartCoroutine(BuildToolItemSetActive(false, 0.5f));
        }
    }

    /// <summary>
    /// Refreshes tool info, tap handlers and the progress bar at once, then sets the tool item
    /// active after dTime. Overlapping calls each apply their own state when their delay ends.
    /// </summary>
    private IEnumerator BuildToolItemSetActive(bool state, float dTime)
    {
        SetInfoBuildTool(state);
        SetBuildTool(state);
        SetBuildProgress();
        yield return new WaitForSeconds(dTime);
        BuildToolItem.SetActive(state);
    }

    private void SetInfoBuildTool(bool state)
    {
        //장착 슬롯
        if (UserData.EquipImplement.ID == 0)
        {
            // With no separate equipped implement (ID 0) the slot shows the base Implement and its
            // button reads "장착해제"; otherwise it shows EquipImplement and reads "장착하기".
            // SlotTool.name stores the shown ID for later int.Parse calls.
            SlotTool.name = UserData.Implement.ID.ToString();
            SlotTool.GetComponent<UISprite>().spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
            SlotTool.transform.FindChild("EquipBtn/EquipLabel").GetComponent<UILabel>().text = "장착해제";
        }
        else
        {
            SlotTool.name = UserData.EquipImplement.ID.ToString();
            SlotTool.GetComponent<UISprite>().spriteName = DataReader.Instance.GetImplementData(UserData.EquipImplement.ID).Image;
            SlotTool.transform.FindChild("EquipBtn/EquipLabel").GetComponent<UILabel>().text = "장착하기";
        }

        SetSlotToolCount();

        //진행 슬롯
        ToolItemImage.spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;


        //자동 클릭 슬롯
        AutoTool.transform.FindChild("Count/Label").GetComponent<UILabel>().text = "0개";
        // The label defaults to "0개" and is overwritten with the count of etc item 130001 if the
        // player has one.
        for (int i = 0; i < UserData.EtcItem.Count; i++)
        {
            UserData.SaveEtcItem etData = UserData.EtcItem[i];

            if (etData.ID == 130001)
            {
                AutoTool.transform.FindChild("Count/Label").GetComponent<UILabel>().text = etData.Count + "개";
            }
        }

        // The equip button is hidden only for implement 2000 with nothing separately equipped.
        if (UserData.Implement.ID == 2000 && UserData.EquipImplement.ID == 0)
        {
            SlotTool.transform.FindChild("EquipBtn").gameObject.SetActive(false);
        }
        else
        {
            SlotTool.transform.FindChild("EquipBtn").gameObject.SetActive(true);
            UIEventListener.Get(SlotTool.transform.FindChild("EquipBtn").gameObject).onClick = EquipBtnClick;
        }


        // The Use marker mirrors GameSceneScript.Instance.AutoEtcItem[1].
        if (!GameSceneScript.Instance.AutoEtcItem[1])
        {
            AutoTool.transform.FindChild("Use").gameObject.SetActive(false);
        }
        else
        {
            AutoTool.transform.FindChild("Use").gameObject.SetActive(true);
        }

        // The builder character animation starts whenever it is not already playing (marked PLAY
        // only if the tool is shown), and a playing animation is marked END when the tool is
        // hidden.
        MySpaceChar progressChar = BuildProgressChar.GetComponent<MySpaceChar>();

        if (progressChar.AniState != MySpaceChar.ANISTATE.PLAY)
        {
            if (state)
            {
                progressChar.AniState = MySpaceChar.ANISTATE.PLAY;
            }

            StartCoroutine(progressChar.AniPlay());
        }
        else
        {
            if (!state)
            {
                progressChar.AniState = MySpaceChar.ANISTATE.END;
            }
        }

    }

    /// <summary>
    /// Shows the remaining uses of the base implement, followed by "회".
    /// </summary>
    private void SetSlotToolCount()
    {
        SlotTool.transform.FindChild("HandLabel").GetComponent<UILabel>().text = UserData.Implement.UseCount + "회";
    }

    /// <summary>
    /// Redraws the build bar, its count label and the icons placed from them, then refreshes the
    /// build button.
    /// </summary>
    private void SetBuildProgress()
    {
        UISprite Bar = BuildProgress.transform.FindChild("Bar/bar").GetComponent<UISprite>();
        UISprite Icon = BuildProgress.transform.FindChild("Bar/icon").GetComponent<UISprite>();
        UILabel Label = BuildProgress.transform.FindChild("Bar/Label").GetComponent<UILabel>();

        if (sMydata.BuildAccrueSum < sMydata.data[sMydata.BuildPhase].BuildPrice)
        {
            // The fill is rounded to three decimals through an "F3" string and parsed back.
            // Example: 7300 / 25000 gives 0.292.
            Bar.fillAmount = float.Parse(((float)sMydata.BuildAccrueSum / (float)sMydata.data[sMydata.BuildPhase].BuildPrice).ToString("F3"));
        }
        else
        {
            Bar.fillAmount = 1;
        }

        // N0 adds group separators, for example "7,300/25,000" in a culture that groups with
        // commas.
        Label.text = sMydata.BuildAccrueSum.ToString("N0") + "/" +
                          sMydata.data[sMydata.BuildPhase].BuildPrice.ToString("N0");

        // The icon sits left of the label by half the font size per character, using integer
        // halving. Example: font size 20 and a 12-character label give 460 - 120 - 4 = 336.
        Icon.transform.localPosition = new Vector3(460 - Label.fontSize / 2 * Label.text.Length - 4, 28, 0);
        // The character walks along a 475-unit bar. Example: fill 0.292 puts it at x 138.7.
        BuildProgressChar.localPosition = new Vector3(475 * Bar.fillAmount, 0, 0);
        SetBuildBtn();
    }

    /// <summary>
    /// 터치 설정
    /// </summary>
    private void SetBuildTool(bool state)
    {
        // Tap, auto and auto-item handlers are attached only while the tool is shown, so hidden
        // tools ignore input.
        if (state)
        {
            UIEventListener.Get(TouchBtn).onPress = SetCount;
            UIEventListener.Get(AutoTouch).onClick = AutoClick;
            UIEventListener.Get(AutoTool).onClick = AutoEtcItemBtnClick;
        }
        else
        {
            UIEventListener.Get(TouchBtn).onPress = null;
            UIEventListener.Get(AutoTouch).onClick = null;
            UIEventListener.Get(AutoTool).onClick = null;
        }
    }

    //자동 클릭을 진행시켜주는 버튼 클릭
    public void AutoClick(GameObject obj)
    {
        // The first click starts auto-touch. A click while running sets TouchTime to the limit,
        // which ends the AutoPlay loop after its current tap.
        SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

        if (AutoState != AUTOSTATE.AUTO) //오토 상태가 아닐때
        {
            isStop = false;
            AutoStart();
        }
        else
        {
            isStop = false;
            TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
        }
    }

    //자동 클릭 시작
    public void AutoStart()
    {
        // Guarded by AutoState, so only one AutoPlay runs at a time.
        if (AutoState != AUTOSTATE.AUTO)
        {
            AutoState = AUTOSTATE.AUTO;
            StartCoroutine("AutoPlay");
        }
    }

    //자동 클릭
    private IEnumerator AutoPlay()
    {

        // Each cycle plays the implement sound, waits the interval minus 0.05 s, presses, waits
        // 0.05 s, releases and adds one interval to TouchTime. Example: limit 10 and interval 0.5
        // give 20 taps.
        AutoTouch.transform.FindChild("Enable").gameObject.SetActive(true);
        StartCoroutine(AutoBarUI());

        while (TouchTime < DataManager.AutoInfo(1, UserData.AutoLevel))
        {
            if (!isStop)
            {
                SoundManager.EquipAudioSourcePlay(AutoTouch.transform.FindChild("Enable").gameObject, (SoundManager.SoundType)(UserData.Implement.ID - 2000));
                yield return new WaitForSeconds(DataManager.AutoInfo(2, UserData.AutoLevel) - 0.05f);

                TouchCheck(true, GameSceneScript.Instance.TouchCount);

                AutoTouch.GetComponent<UISprite>().spriteName = "auto_1";
                yield return new WaitForSeconds(0.05f);

                TouchCheck(false, GameSceneScript.Instance.TouchCount);
                AutoTouch.GetComponent<UISprite>().spriteName = "auto_2";

                TouchTime += DataManager.AutoInfo(2, UserData.AutoLevel);
            }
            else
            {
                // While isStop is set, the loop idles one frame at a time without adding time.
                yield return null;
            }

        }

        // Reset after the loop ends, whether it ran out of time or AutoClick or Init pushed
        // TouchTime to the limit.
        AutoState = AUTOSTATE.NONE;
        AutoTouch.transform.FindChild("Enable").gameObject.SetActive(false);
        AutoTouch.GetComponent<UISprite>().spriteName = "auto_1";
        TouchTime = 0;

    }

    /// <summary>
    /// The bar counts down from 1 and stops at 0.6, with the total scaled by 2.6, so it runs for
    /// 1.04 times the auto limit. Example: limit 10 gives a 26 s total and the bar stops after
    /// about 10.4 unpaused seconds.
    /// </summary>
    private IEnumerator AutoBarUI()
    {
        float totalTime = DataManager.AutoInfo(1, UserData.AutoLevel) * 2.6f; // 갱신시간
        float leftTime = DataManager.AutoInfo(1, UserData.AutoLevel) * 2.6f;   // 현재시간

        while (true)
        {
            if (!isStop)
            {
                leftTime -= Time.deltaTime;
                float percent = leftTime / totalTime;
                if (percent <= 0.6f) break;
                AutoTouch.transform.FindChild("bar").GetComponent<UISprite>().fillAmount = percent;
            }

            // Also stops as soon as AutoPlay has used up the time limit.
            if (TouchTime >= DataManager.AutoInfo(1, UserData.AutoLevel)) break;

            yield return null;
        }
        // Cleared so the next Init or AutoStart begins from an empty bar.
        AutoTouch.transform.FindChild("bar").GetComponent<UISprite>().fillAmount = 0;
    }

    //터치 설정
    private void SetCount(GameObject obj, bool isCheck)
    {
        // Press events arrive as true and releases as false, matching TouchCheck's tap and release
        // branches.
        TouchCheck(isCheck, GameSceneScript.Instance.TouchCount);
    }

    /// <summary>
    /// 일반터치 계산 설정
    /// </summary>
    /// <param name="isCheck"></param>
    /// <param name="Damage"></param>
    private void TouchCheck(bool isCheck, int Damage)
    {
        // A tap spends coins equal to the critical-adjusted damage and adds them to the build. The
        // amount is capped at the coins still needed, and nothing is spent or added when the
        // player cannot cover it.
        if (isCheck)
        {
            SoundManager.EffectPlaySound(TouchBtn, (SoundManager.SoundType)(UserData.Implement.ID - 2000));

            if (sMydata.BuildAccrueSum < sMydata.data[sMydata.BuildPhase].BuildPrice)
            {
                int result = GameSceneScript.Instance.CriticalCheck(Damage);

                // Example: price 25000, accrued 24800 and result 500 fall to the else branch,
                // which reduces the result to 200.
                if (sMydata.BuildAccrueSum + result < sMydata.data[sMydata.BuildPhase].BuildPrice)
                {
                    if (UserData.Coin - result >= 0)
                        sMydata.BuildAccrueSum += result;
                }
                else
                {
                    // The capped amount is what gets charged, shown in the floating number and
                    // added to the build.
                    result = sMydata.data[sMydata.BuildPhase].BuildPrice - sMydata.BuildAccrueSum;
                    //소지금 체크
                    if (UserData.Coin - result >= 0)
                        sMydata.BuildAccrueSum += result;
                }

                //소지금 체크
                if (UserData.Coin - result >= 0)
                {
                    // The same coin test guards this block, so the charge, coin effect, kit use
                    // and floating number happen exactly when the build sum grew.
                    UserData.Coin -= result;
                    GameSceneScript.Instance.EquipCoin();

                    SetBuildProgress();
                    CoinAniPlay();

                    // With a kit in use, each paid tap spends one kit charge and one implement
                    // use. When the kit runs out the one-day mission is checked, the implement box
                    // is saved, and either a replacement is bought (auto implement option on) or
                    // the default hand is restored.
                    if (GameSceneScript.Instance.UseKit)
                    {
                        GameSceneScript.Instance.KitCount--;
                        UserData.Implement.UseCount--;

                        if (GameSceneScript.Instance.KitCount <= 0)
                        {

                            MissionManager.OneDayMissionCheck(2, true);

                            DataManager.BoxImplementCheckSave(UserData.Implement.ID, 1);

                            if (GameSceneScript.Instance.AtuEtcItemUseCheck(GameSceneScript.AUTO_ETC_ITEM.IMPLEMENT))
                            {
                                BtnBuyHand(null);
                            }
                            else
                            {
                                DefaultHand();
                            }
                        }
                    }

                    CreateEffect(result);
                    Completion();
                }
            }

            // Clamps the accrued sum so it never exceeds the phase price.
            if (sMydata.BuildAccrueSum >= sMydata.data[sMydata.BuildPhase].BuildPrice)
            {
                sMydata.BuildAccrueSum = sMydata.data[sMydata.BuildPhase].BuildPrice;
            }

            // The tool image sits upright while pressed and tilts -25 degrees on release, giving a
            // swing effect.
            ToolItemImage.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

            SideBarSc.Instance.SetEquipHand();
            SetSlotToolCount();
        }
        else
        {
            ToolItemImage.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -25));
        }
    }

    //장착한 도구 장착해제
    public void DefaultHand()
    {
        // After the scene resets the hand, the progress image shows the base implement. The
        // buy-back controls appear only when no separate implement stays equipped, and the equip
        // button is hidden in that case.
        GameSceneScript.Instance.DefaultHand();
        ToolItemImage.spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;

        if (UserData.EquipImplement.ID != 0)
        {
            ActiveEuquipHand(false);
        }
        else
        {
            ActiveEuquipHand(true);
            SlotTool.transform.FindChild("EquipBtn").gameObject.SetActive(false);
        }

    }

    private void SetHand()
    {


        // The slot sprite and its stored ID are only switched to the base implement while a kit is
        // in use.
        if (GameSceneScript.Instance.UseKit)
        {
            SlotTool.GetComponent<UISprite>().spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
            SlotTool.name = UserData.Implement.ID.ToString();
        }

        ToolItemImage.spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
        SetSlotToolCount();
    }


    private void ActiveEuquipHand(bool isCheck)
    {
        if (isCheck)
        {
            // Reads the implement ID stored in SlotTool.name; int.Parse throws if the name is not
            // numeric. The cost label shows that implement's Cost.
            int ID = int.Parse(SlotTool.name);
            SlotTool.transform.FindChild("BoxLabel").gameObject.SetActive(true);
            SlotTool.transform.FindChild("BuyBack").gameObject.SetActive(true);
            SlotTool.transform.FindChild("BoxIcon").gameObject.SetActive(true);
            SlotTool.transform.FindChild("BoxCount").gameObject.SetActive(true);
            SlotTool.transform.FindChild("BoxCount").GetComponent<UILabel>().text = "x" + DataReader.Instance.GetImplementData(ID).Cost;


            UIEventListener.Get(SlotTool.transform.FindChild("BuyBack").gameObject).onClick = BtnBuyHand;
        }
        else
        {
            SlotTool.transform.FindChild("BoxLabel").gameObject.SetActive(false);
            SlotTool.transform.FindChild("BuyBack").gameObject.SetActive(false);
            SlotTool.transform.FindChild("BoxIcon").gameObject.SetActive(false);
            SlotTool.transform.FindChild("BoxCount").gameObject.SetActive(false);

            UIEventListener.Get(SlotTool.transform.FindChild("BuyBack").gameObject).onClick = null;
        }
    }

    public void BtnBuyHand(GameObject obj)
    {
        GameSceneScript.Instance.BtnBuyHand(obj);

        // Re-equips the implement whose ID is stored in SlotTool.name after the scene performs the
        // purchase; TouchCheck calls this with null when a kit runs out.
        int ID = int.Parse(SlotTool.name);
        EquipHand(ID);
    }

    public void EquipHand(int ID)
    {
        // The label is set to "장착해제" only while a separate implement is equipped; otherwise it
        // keeps its current text.
        if (UserData.EquipImplement.ID != 0)
        {
            SlotTool.transform.FindChild("EquipBtn/EquipLabel").GetComponent<UILabel>().text = "장착해제";
        }

        SlotTool.GetComponent<UISprite>().spriteName = DataReader.Instance.GetImplementData(UserData.Implement.ID).Image;
        SlotTool.name = UserData.Implement.ID.ToString();
        ActiveEuquipHand(false);
        SetInfoBuildTool(true);
    }

    /// <summary>
    /// Toggles the auto implement option, but only if at least one etc item 130001 is owned. The
    /// scene flag, the Use marker and the scene's indicator are flipped together.
    /// </summary>
    public void AutoEtcItemBtnClick(GameObject obj)
    {
        bool check = false;

        for (int i = 0; i < UserData.EtcItem.Count; i++)
        {
            if (UserData.EtcItem[i].ID == 130001 && UserData.EtcItem[i].Count > 0)
            {
                check = true;
                break;
            }
        }

        if (check)
        {
            if (!GameSceneScript.Instance.AutoEtcItem[1])
            {
                GameSceneScript.Instance.AutoEtcItem[1] = true;
                AutoTool.transform.FindChild("Use").gameObject.SetActive(true);
                GameSceneScript.Instance.AutoItemSetInfo();
                GameSceneScript.Instance.AutoItemUse[1].SetActive(true);
            }
            else
            {
                GameSceneScript.Instance.AutoEtcItem[1] = false;
                AutoTool.transform.FindChild("Use").gameObject.SetActive(false);
                GameSceneScript.Instance.AutoItemSetInfo();
                GameSceneScript.Instance.AutoItemUse[1].SetActive(false);
            }
        }
    }

    //하우스에 설치하기 - 캐릭터, 하우스소품
    public void SetInstallItem(GameObject obj)
    {
        

        // Selection of inventory items is only handled while no placed item is selected.
        if (SpaceSelectItem == null)
        {
            ItemData iData = DataReader.Instance.GetItemData(int.Parse(obj.name));
            UISprite Select = obj.transform.FindChild("Select").GetComponent<UISprite>();

            // Selecting highlights this item and clears any previous item's highlight. Type 1
            // items target the room grid and type 2 items the background grid, shown by enabling
            // that grid's colliders and lines.
            if (!Select.enabled)
            {
                if (SelectItem != null)
                {
                    SelectItem.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
                }

                Select.enabled = true;


                if (iData.Type == 1)
                {
                    SetSpaceListLine(true);

                    SetSpaceListCollider(true);
                    SetSpaceBgListCollider(false);
                }
                else if (iData.Type == 2)
                {
                    // Background lines are shown only when background cells exist.
                    if (sMydata.EquipSlotBgItemID.Count > 0)
                        SetSpaceBgListLine(true);

                    SetSpaceListCollider(false);
                    SetSpaceBgListCollider(true);
                }

                SetTrash(true);

                SelectItem = obj;
            }
            else
            {
                // Deselecting a type 1 item only hides room lines and leaves colliders as they
                // were; deselecting a type 2 item restores room colliders and disables background
                // ones.
                Select.enabled = false;

                if (iData.Type == 1)
                {
                    SetSpaceListLine(false);
                }
                else if (iData.Type == 2)
                {
                    if (sMydata.EquipSlotBgItemID.Count > 0)
                        SetSpaceBgListLine(false);

                    SetSpaceListCollider(true);
                    SetSpaceBgListCollider(false);
                }

                SetTrash(false);

                SelectItem = null;
            }
        }
        else
        {

        }
    }



    /// <summary>
    /// The trash button is clickable and pulsing only while something is selected; turning it off
    /// also resets any scale the pulse left behind.
    /// </summary>
    public void SetTrash(bool state)
    {
        if (state)
        {
            TrashBoxBtn.transform.GetComponent<BoxCollider>().enabled = true;
            TrashBoxBtn.transform.GetComponent<TweenScale>().enabled = true;
            TrashBoxBtn.transform.FindChild("Image").GetComponent<UISprite>().spriteName = "wastebasket_on";
            UIEventListener.Get(TrashBoxBtn).onClick = TrashBoxBtnClick;
        }
        else
        {
            TrashBoxBtn.transform.GetComponent<BoxCollider>().enabled = false;
            TrashBoxBtn.transform.GetComponent<TweenScale>().enabled = false;
            TrashBoxBtn.transform.localScale = new Vector3(1, 1, 1);
            TrashBoxBtn.transform.FindChild("Image").GetComponent<UISprite>().spriteName = "wastebasket_off";
            UIEventListener.Get(TrashBoxBtn).onClick = null;
        }

    }

    private void SetArrow()
    {
        SetArrowUI();

        UIEventListener.Get(LeftArrow).onClick = LeftArrowBtnClick;
        UIEventListener.Get(RightArrow).onClick = RightArrowBtnClick;
    }

    /// <summary>
    /// Index 0 shows only the right arrow, the last index shows only the left, and indices in
    /// between show both. With a single home, index 0 still shows the right arrow, and its click
    /// clamps straight back.
    /// </summary>
    private void SetArrowUI()
    {
        if (MyDataIndex == 0)
        {
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
        }
        else
        {
            if (MyDataIndex >= UserData.MySpaceList.Count - 1)
            {
                LeftArrow.SetActive(true);
                RightArrow.SetActive(false);
            }
            else
            {
                LeftArrow.SetActive(true);
                RightArrow.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Steps to the previous home. Init runs only when the index really changed. The grid slides,
    /// both panels hide, and the build UI and prices are rebuilt after 0.5 s, once the slide ends.
    /// </summary>
    private void LeftArrowBtnClick(GameObject obj)
    {
        if (!BtnMove)
        {
            BtnMove = true;

            MyDataIndex--;
            if (MyDataIndex < 0)
            {
                MyDataIndex = 0;
            }
            else
            {
                Init();
            }

            HomeMove();
            SetArrowUI();
            ProgressInfoAniPlay(false);
            ItemInfoAniPlay(false);
            StartCoroutine(BuildToolItemSetActive(false, 0f));
            // Completion and ReSetBuildItem both reload sMydata for the new index when they run.
            Invoke("Completion", 0.5f);

            Invoke("ReSetBuildItem", 0.5f);
        }
    }
    private void RightArrowBtnClick(GameObject obj)
    {
        if (!BtnMove)
        {
            BtnMove = true;

            MyDataIndex++;
            // The same flow toward the next home, clamped at the last MySpaceList entry.
            if (MyDataIndex > UserData.MySpaceList.Count - 1)
            {
                MyDataIndex = UserData.MySpaceList.Count - 1;
            }
            else
            {
                Init();
            }

            HomeMove();
            SetArrowUI();
            ProgressInfoAniPlay(false);
            ItemInfoAniPlay(false);
            StartCoroutine(BuildToolItemSetActive(false, 0f));
            Invoke("Completion", 0.5f);
            Invoke("ReSetBuildItem", 0.5f);
        }
    }
    /// <summary>
    /// Releases the arrow lock and rebuilds the panels for the newly selected home.
    /// </summary>
    private void ReSetBuildItem()
    {
        BtnMove = false;
        SetBuildItem();
    }

    /// <summary>
    /// A selected placed item opens the destroy popup in mode 1, and a selected inventory item
    /// opens it in mode 2; if both are set, both calls run in sequence.
    /// </summary>
    private void TrashBoxBtnClick(GameObject obj)
    {
        if (SpaceSelectItem != null)
        {
            MySpaceItemSc mssc = SpaceSelectItem.GetComponent<MySpaceItemSc>();
            PopupControl.Instance.ItemDestroyPopup();
            ItemDestroyPopupSc.Instance.SetDestroyItemPopup(int.Parse(mssc.GetID()), 1);
        }

        if (SelectItem != null)
        {
            PopupControl.Instance.ItemDestroyPopup();
            ItemDestroyPopupSc.Instance.SetDestroyItemPopup(int.Parse(SelectItem.name), 2);
        }
    }

    private void CoinAniPlay()
    {
        // The coin pool grows by one per tap up to 40 objects, after which existing coins are
        // reused in turn.
        if (CoinList.Count < 40)
        {
            GameObject coin = GameObject.Instantiate(CoinPrefab);
            coin.transform.position = CoinPos.transform.position;
            coin.transform.localRotation = Quaternion.Euler(new Vector3(270, 0, 0));

            CoinList.Add(coin);
        }

        // CoinIndex starts the animation before it advances, then wraps at the current pool size.
        StartCoroutine(CoinAni(CoinIndex));
        CoinIndex++;

        if (CoinIndex >= CoinList.Count)
        {
            CoinIndex = 0;
        }
    }

    /// <summary>
    /// Shows a pooled coin at the spawn point for 1.5 s, then hides it again.
    /// </summary>
    private IEnumerator CoinAni(int index)
    {
        CoinList[index].SetActive(true);
        CoinList[index].transform.position = CoinPos.transform.position;

        yield return new WaitForSeconds(1.5f);

        CoinList[index].SetActive(false);
    }

    public void EquipBtnClick(GameObject obj)
    {
        GameSceneScript.Instance.EquipBtnClick(GameSceneScript.Instance.EquipBtn);

        // The label text decides the direction: "장착해제" switches to "장착하기" and restores the default
        // hand, and any other text switches to "장착해제" and applies SetHand.
        if (obj.transform.FindChild("EquipLabel").GetComponent<UILabel>().text == "장착해제")
        {
            obj.transform.FindChild("EquipLabel").GetComponent<UILabel>().text = "장착하기";
            DefaultHand();
        }
        else
        {
            obj.transform.FindChild("EquipLabel").GetComponent<UILabel>().text = "장착해제";
            SetHand();
        }
    }

    /// <summary>
    /// Shows the coins spent as floating digit sprites. The first ten calls create pool objects,
    /// which land at CoinFontIndex because the cursor and the list grow in step; later calls reuse
    /// and replay the object at the cursor.
    /// </summary>
    private void CreateEffect(int Damage)
    {
        string strDamage = Damage + "";
        int digitCount = strDamage.Length;
        GameObject CoinFontObj = null;
        if (CoinFontList.Count < 10)
        {
            CoinFontObj = NGUITools.AddChild(CoinFontPos, CoinFontPrefab);
            float H = HomeList[MyDataIndex].transform.FindChild("HomeImage").GetComponent<UISprite>().height;
            // The number rises 150 units from half the home's height and is shifted left 30 units
            // per digit. Example: 345 on a 280-high home moves from (-90, 140) to (-90, 290).
            CoinFontObj.GetComponent<TweenPosition>().from = new Vector3(-(strDamage.Length * 30), H / 2, 0);
            CoinFontObj.GetComponent<TweenPosition>().to = new Vector3(-(strDamage.Length * 30), H / 2 + 150, 0);

            CoinFontList.Add(CoinFontObj);
        }
        else
        {
            if (CoinFontList[CoinFontIndex] != null)
            {
                CoinFontList[CoinFontIndex].SetActive(true);
                float H = HomeList[MyDataIndex].transform.FindChild("HomeImage").GetComponent<UISprite>().height;
                CoinFontList[CoinFontIndex].GetComponent<TweenPosition>().from = new Vector3(-(strDamage.Length * 30), H / 2, 0);
                CoinFontList[CoinFontIndex].GetComponent<TweenPosition>().to = new Vector3(-(strDamage.Length * 30), H / 2 + 150, 0);
                CoinFontList[CoinFontIndex].GetComponent<TweenPosition>().ResetToBeginning();
                CoinFontList[CoinFontIndex].GetComponent<TweenPosition>().Play(true);
                CoinFontList[CoinFontIndex].GetComponent<TweenAlpha>().ResetToBeginning();
                CoinFontList[CoinFontIndex].GetComponent<TweenAlpha>().Play(true);
            }
        }
        // Children 1..5 hold the digits. Children 0..digitCount are shown and the rest hidden.
        // Example: 345 shows children 0..3 and hides 4 and 5.
        for (int i = 0; i < 6; i++)
        {
            CoinFontList[CoinFontIndex].transform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = digitCount + 1; i < 6; i++)
        {
            CoinFontList[CoinFontIndex].transform.GetChild(i).gameObject.SetActive(false);
        }
        int ones = 0;int tens = 0;int hundreds = 0;int thousands = 0;int tenThousands = 0;
        string Stringtemp = string.Empty;
        // Each digit goes into its own child as a sprite name, for example 345 gives "3", "4",
        // "5". A value with six or more digits matches no case, so the digit sprites keep their
        // previous names.
        switch (digitCount)
        {
            case 1:
                CoinFontList[CoinFontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + Damage;
                break;
            case 2:
                tens = Damage / 10;
                ones = Damage - (tens * 10);

                CoinFontList[CoinFontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + tens;
                CoinFontList[CoinFontIndex].transform.GetChild(2).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + ones;
                break;
            case 3:
                hundreds = Damage / 100;
                tens = (Damage - hundreds * 100) / 10;
                ones = Damage - hundreds * 100 - tens * 10;

                CoinFontList[CoinFontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + hundreds;
                CoinFontList[CoinFontIndex].transform.GetChild(2).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + tens;
                CoinFontList[CoinFontIndex].transform.GetChild(3).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + ones;
                break;
            case 4:
                thousands = Damage / 1000;
                hundreds = (Damage - thousands * 1000) / 100;
                tens = (Damage - thousands * 1000 - hundreds * 100) / 10;
                ones = Damage - thousands * 1000 - hundreds * 100 - tens * 10;

                CoinFontList[CoinFontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + thousands;
                CoinFontList[CoinFontIndex].transform.GetChild(2).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + hundreds;
                CoinFontList[CoinFontIndex].transform.GetChild(3).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + tens;
                CoinFontList[CoinFontIndex].transform.GetChild(4).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + ones;
                break;
            case 5:
                tenThousands = Damage / 10000;
                thousands = Damage % 10000 / 1000;
                hundreds = Damage % 10000 % 1000 / 100;
                tens = Damage % 10000 % 1000 % 100 / 10;
                ones = Damage % 10000 % 1000 % 100 % 10;

                CoinFontList[CoinFontIndex].transform.GetChild(1).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + tenThousands;
                CoinFontList[CoinFontIndex].transform.GetChild(2).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + thousands;
                CoinFontList[CoinFontIndex].transform.GetChild(3).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + hundreds;
                CoinFontList[CoinFontIndex].transform.GetChild(4).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + tens;
                CoinFontList[CoinFontIndex].transform.GetChild(5).GetComponent<UISprite>().spriteName = Stringtemp + string.Empty + ones;
                break;
        }

        // Wraps at 10, the pool size, independent of how many objects exist so far.
        CoinFontIndex++;
        if (CoinFontIndex >= 10)
        {
            CoinFontIndex = 0;
        }
    }


    public void Completion()
    {
        // Recomputes the jewel shortcut buttons for the current home. In state 0 the heart open
        // button appears while any items are missing, and in state 1 the heart build button
        // appears while coins are still owed.
        sMydata = UserData.MySpaceList[MyDataIndex];
        if (sMydata.Build == 0)
        {
            int SlotItemCount = 0;
            int CheckCount = 0;
            for (int i = 0; i < sMydata.data[sMydata.BuildPhase].item.Count; i++)
            {
                SlotItemCount += sMydata.data[sMydata.BuildPhase].item[i].Item_Count;
                if (UserData.GetItem(sMydata.data[sMydata.BuildPhase].item[i].Item_ID).Count <= sMydata.data[sMydata.BuildPhase].item[i].Item_Count)
                {
                    CheckCount += UserData.GetItem(sMydata.data[sMydata.BuildPhase].item[i].Item_ID).Count;
                }
                else
                {
                    CheckCount += sMydata.data[sMydata.BuildPhase].item[i].Item_Count;
                }
            }

            // Same missing-fraction price as OpenImmediateCommit. Example: requirements of 10 with
            // 8 covered on a 1000 price give 200, and with everything covered the price is 0 and
            // the plain open button is shown.
            int Price = sMydata.data[sMydata.BuildPhase].CollectCompletePrice -
                (int)(sMydata.data[sMydata.BuildPhase].CollectCompletePrice * ((float)CheckCount / (float)SlotItemCount));

            if (Price > 0)
            {
                BuildItem.transform.FindChild("HeartOpenBtn").gameObject.SetActive(true);
                OpenBtn.SetActive(false);
            }
            else
            {
                BuildItem.transform.FindChild("HeartOpenBtn").gameObject.SetActive(false);
                OpenBtn.SetActive(true);
            }


            Transform JewelImage = BuildItem.transform.FindChild("HeartOpenBtn/Jewel");
            UILabel PriceLabel = BuildItem.transform.FindChild("HeartOpenBtn/BuyLabel").GetComponent<UILabel>();
            PriceLabel.text = "x" + Price.ToString("N0");
            // The jewel icon sits left of the price label, proportional to its length. Example:
            // font size 20 and "x200" give -(10 × 4 / 2) - 8 = -28.
            JewelImage.localPosition = new Vector3(-(PriceLabel.fontSize / 2f * PriceLabel.text.Length / 2f) - 8, 20, 0);

            UIEventListener.Get(BuildItem.transform.FindChild("HeartOpenBtn").gameObject).onClick = CompletionOpenBtnClick;
        }

        if (sMydata.Build == 1)
        {
            if (sMydata.BuildAccrueSum < sMydata.data[sMydata.BuildPhase].BuildPrice)
            {
                BuildProgress.transform.FindChild("HeartBuildBtn").gameObject.SetActive(true);
                BuildBtn.SetActive(false);
            }
            else
            {
                BuildProgress.transform.FindChild("HeartBuildBtn").gameObject.SetActive(false);
                BuildBtn.SetActive(true);
            }

            Transform JewelImage = BuildProgress.transform.FindChild("HeartBuildBtn/Jewel");
            UILabel PriceLabel = BuildProgress.transform.FindChild("HeartBuildBtn/BuyLabel").GetComponent<UILabel>();
            // Same per-thousand formula as BuildImmediateCommit. Example: 25000 price and 7300
            // accrued show "x18".
            int Price = sMydata.data[sMydata.BuildPhase].BuildPrice / 1000 - (int)Math.Floor((float)sMydata.BuildAccrueSum / 1000);
            PriceLabel.text = "x" + Price.ToString("N0");
            JewelImage.localPosition = new Vector3(-(PriceLabel.fontSize / 2f * PriceLabel.text.Length / 2f) - 8, 20, 0);

            UIEventListener.Get(BuildProgress.transform.FindChild("HeartBuildBtn").gameObject).onClick = CompletionBuildBtnClick;
        }
    }

    /// <summary>
    /// Returns the selected placed item to the inventory. AddCreateItem clears SpaceSelectItem, so
    /// LiftIcon then switches the button off.
    /// </summary>
    public void LiftBtnClick(GameObject obj)
    {
        if (SpaceSelectItem != null)
        {
            AddCreateItem(SpaceSelectItem.GetComponent<MySpaceItemSc>().GetID());
            LiftIcon();
        }
    }

    /// <summary>
    /// The lift button is lit, pulsing and clickable only while a placed item is selected;
    /// switching it off resets any scale the pulse left behind.
    /// </summary>
    public void LiftIcon()
    {
        if (SpaceSelectItem != null)
        {
            LiftBtn.transform.FindChild("Lift_off").gameObject.SetActive(false);
            LiftBtn.transform.FindChild("Lift_on").gameObject.SetActive(true);
            LiftBtn.GetComponent<TweenScale>().enabled = true;
            UIEventListener.Get(LiftBtn).onClick = LiftBtnClick;
        }
        else
        {
            LiftBtn.transform.FindChild("Lift_off").gameObject.SetActive(true);
            LiftBtn.transform.FindChild("Lift_on").gameObject.SetActive(false);
            LiftBtn.GetComponent<TweenScale>().enabled = false;
            LiftBtn.transform.localScale = new Vector3(1, 1, 1);
            UIEventListener.Get(LiftBtn).onClick = null;
        }
    }

    private void HomeMove()
    {
        Hashtable hash = new Hashtable();
        // Each home occupies 720 units, so the grid slides to x = -720 × index. Example: index 2
        // moves it to -1440, with y fixed at -285.
        hash.Add("position", new Vector3(-720 * MyDataIndex, -285, 0));
        hash.Add("islocal", true);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.easeOutCubic);
        iTween.MoveTo(HomeGrid.gameObject, hash);
    }
    /// <summary>
    /// 귀여운 윈도우 처음 오픈할 때 윈도우 올리기
    /// </summary>
    private void MoveUpWindow()
    {
        // The window jumps 1200 units below and eases up to its rest position over 1.5 s.
        MySpaceWindow.transform.localPosition = new Vector3(0, -1200, 0);

        Hashtable hash = new Hashtable();
        hash.Add("position", new Vector3(0, 0, 0));
        hash.Add("islocal", true);
        hash.Add("time", 1.5f);
        hash.Add("easetype", iTween.EaseType.easeOutCubic);
        iTween.MoveTo(MySpaceWindow, hash);
    }

    /// <summary>
    /// The reverse slide. Both dynamic lists are destroyed right away, while the window is still
    /// moving down.
    /// </summary>
    public void MoveDownWindow()
    {
        MySpaceWindow.transform.localPosition = new Vector3(0, 0, 0);

        Hashtable hash = new Hashtable();
        hash.Add("position", new Vector3(0, -1200, 0));
        hash.Add("islocal", true);
        hash.Add("time", 1.5f);
        hash.Add("easetype", iTween.EaseType.easeOutCubic);
        iTween.MoveTo(MySpaceWindow, hash);

        DestroyList();
        DestroyHomeList();
    }

}
