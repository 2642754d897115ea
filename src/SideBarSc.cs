/*
 * Runs the side bar of the game screen. Start routes each of its buttons to a handler here by
 * method name. Each handler sets up the button sound, then ignores the press while the stage is
 * cleared or a scene move is running. Otherwise it lowers whichever window is open and asks
 * MenuControl to move to the new one. GameManager.mainScene is the shared state every handler
 * reads to decide which window to close. Outgoing windows drop to panel depth 4 and incoming ones
 * rise to 5. The class also refreshes the coin, jewel, box and tool-use labels and the lock on the
 * MySpace button.
 */
using UnityEngine;

public class SideBarSc : MonoBehaviour
{
    static private SideBarSc _Instance;
    /// <summary>
    /// Looks the component up in the scene on first use and caches it. It returns null if no
    /// SideBarSc is present, and the lookup is retried on every get while the cache is still null.
    /// </summary>
    public static SideBarSc Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof (SideBarSc)) as SideBarSc;

            return _Instance;
        }
    }

    /// <summary>
    /// Object shown or hidden by SetBlock; this class does nothing else with it.
    /// </summary>
    public GameObject Block;

    /// <summary>
    /// Start retargets every one of these buttons, so any target or function name set in the
    /// inspector is overwritten.
    /// </summary>
    public UIButtonMessage BackBtn;
    public UIButtonMessage OptionBtn;
    public UIButtonMessage CollectionBtn;
    public UIButtonMessage MissionBtn;
    public UIButtonMessage ShopBtn;
    public UIButtonMessage JobBtn;
    public UIButtonMessage MySpeace;
    public UIButtonMessage PromoteBtn;

    public UILabel CoinCount;
    public UILabel A_HeartCount;

    public GameObject MySpeaceLock;
    /// <summary>
    /// True while UserData.AutoLevel is below GameManager.MyRoomOpenLevel, and MySpaceClicked
    /// ignores presses while it is set. Within this class only MySpeaceLockSetActive changes it.
    /// </summary>
    public bool isMySpeaceLock=false;

    /// <summary>
    /// Set to 0 or 1 by PromoteBtnClicked, depending on which screen the move to Promote started
    /// from.
    /// </summary>
    public float PromoteDtime;

    /// <summary>
    /// UIButtonMessage reaches the handler by name, so each string must match a method of this
    /// class exactly. Renaming a handler without changing its string stops that button from
    /// reaching it.
    /// </summary>
    void Start()
    {
        BackBtn.target = this.gameObject;
        BackBtn.functionName = "BackBtnClicked";
        OptionBtn.target = this.gameObject;
        OptionBtn.functionName = "OptionBtnClicked";
        CollectionBtn.target = this.gameObject;
        CollectionBtn.functionName = "CollectionBtnClicked";
        MissionBtn.target = this.gameObject;
        MissionBtn.functionName = "MissionBtnClicked";
        ShopBtn.target = this.gameObject;
        ShopBtn.functionName = "ShopBtnClicked";
        JobBtn.target = this.gameObject;
        JobBtn.functionName = "JobBtnClicked";
        MySpeace.target = this.gameObject;
        MySpeace.functionName = "MySpaceClicked";
        PromoteBtn.target = this.gameObject;
        PromoteBtn.functionName = "PromoteBtnClicked";
        // Sets the MySpace lock once at start; it keeps that state until the method is called
        // again.
        MySpeaceLockSetActive();
    }
    void BackBtnClicked()
    {
        // The sound is set up before the guards, so it is configured even when the press is then
        // ignored.
        SoundManager.EffectPlaySound(BackBtn.gameObject, SoundManager.SoundType.BTN_BASE);
        // Presses are ignored after a clear and while a scene move is running, so a second move
        // cannot start on top of one in progress.
        if (GameSceneScript.Instance.isClear)
            return;
        if (MenuControl.Instance.IsSceneMoving)
            return;

        // In the main game, Back opens the exit popup. From any other screen it closes the current
        // window and moves back to the main game.
        if (GameManager.mainScene == MainScene.Ingame)
        {
            PopupControl.Instance.ExitPopup();
        }
        else if (GameManager.mainScene == MainScene.Collection)
        {
            CollectionSc.Instance.MoveDownWindow();
            MenuControl.Instance.InGameMove();
        }
        else if (GameManager.mainScene == MainScene.Mission)
        {
            MissionSc.Instance.MoveDownWindow();
            MenuControl.Instance.InGameMove();
        }
        else if (GameManager.mainScene == MainScene.Shop)
        {
            ShopSc.Instance.MoveDownWindow();
            MenuControl.Instance.InGameMove();
        }
        else if (GameManager.mainScene == MainScene.Job)
        {
            JobSc.Instance.MoveDownWindow();
            MenuControl.Instance.InGameMove();
        }
        else if (GameManager.mainScene == MainScene.MySpace)
        {
            // MySpace is reset with Init before its window is lowered, the same order every
            // handler here uses when leaving MySpace.
            MySpaceManagerSc.Instance.Init();
            MySpaceManagerSc.Instance.MoveDownWindow();
            MenuControl.Instance.InGameMove();
        }
        else if (GameManager.mainScene == MainScene.Promote)
        {
            // The Promote window is closed through AniPlay(false) instead of MoveDownWindow.
            PromoteSc.Instance.AniPlay(false);
            MenuControl.Instance.InGameMove();
            // If TouchTime is above zero, it is reset to what DataManager.AutoInfo gives for the
            // current AutoLevel, and isStop is cleared. A TouchTime of zero or less is left alone;
            // PromoteBtnClicked does the same.
            if (GameSceneScript.Instance.TouchTime > 0)
            {
                GameSceneScript.Instance.TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
                GameSceneScript.Instance.isStop = false;
            }
        }
    }

    void CollectionBtnClicked()
    {
        SoundManager.EffectPlaySound(CollectionBtn.gameObject, SoundManager.SoundType.BTN_BASE);
        if (GameSceneScript.Instance.isClear)
            return;
        if (MenuControl.Instance.IsSceneMoving)
            return;
        // Pressing the button of the screen already shown does nothing.
        if (GameManager.mainScene == MainScene.Collection)
            return;

        // The window being left drops to depth 4, and the new one is raised to 5 after the move
        // call. Because NGUI draws higher panel depths above lower ones, the incoming window draws
        // on top.
        if (GameManager.mainScene == MainScene.Mission)
        {
            MissionSc.Instance.MoveDownWindow();
            MissionSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Shop)
        {
            ShopSc.Instance.MoveDownWindow();
            ShopSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Job)
        {
            JobSc.Instance.MoveDownWindow();
            JobSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.MySpace)
        {
            MySpaceManagerSc.Instance.Init();
            MySpaceManagerSc.Instance.MoveDownWindow();
            MySpaceManagerSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Promote)
        {
            PromoteSc.Instance.AniPlay(false);
            PromoteSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        // From Ingame none of the branches match, so nothing is lowered before the move.
        MenuControl.Instance.CollectionMove();
        CollectionSc.Instance.gameObject.GetComponent<UIPanel>().depth = 5;
        // Every window change in this class ends by calling PromoteBoxItemSetting on the game
        // scene.
        GameSceneScript.Instance.PromoteBoxItemSetting();
    }

    void MissionBtnClicked()
    {
        SoundManager.EffectPlaySound(MissionBtn.gameObject, SoundManager.SoundType.BTN_BASE);
        if (GameSceneScript.Instance.isClear)
            return;
        if (MenuControl.Instance.IsSceneMoving)
            return;
        if (GameManager.mainScene == MainScene.Mission)
            return;

        if (GameManager.mainScene == MainScene.Collection)
        {
            CollectionSc.Instance.MoveDownWindow();
            CollectionSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Job)
        {
            JobSc.Instance.MoveDownWindow();
            JobSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Shop)
        {
            ShopSc.Instance.MoveDownWindow();
            ShopSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.MySpace)
        {
            MySpaceManagerSc.Instance.Init();
            MySpaceManagerSc.Instance.MoveDownWindow();
            MySpaceManagerSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Promote)
        {
            PromoteSc.Instance.AniPlay(false);
            PromoteSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        MenuControl.Instance.MissionMove();
        MissionSc.Instance.GetComponent<UIPanel>().depth = 5;

        // The mission type is reset to ONE_DAY on every open, so the window does not keep the type
        // chosen on the last visit.
        MissionSc.Instance.mission = MissionSc.MISSION.ONE_DAY;

        GameSceneScript.Instance.PromoteBoxItemSetting();
    }

    void ShopBtnClicked()
    {
        SoundManager.EffectPlaySound(ShopBtn.gameObject, SoundManager.SoundType.BTN_BASE);
        if (GameSceneScript.Instance.isClear)
            return;
        if (MenuControl.Instance.IsSceneMoving)
            return;
        if (GameManager.mainScene == MainScene.Shop)
            return;

        if (GameManager.mainScene == MainScene.Mission)
        {
            MissionSc.Instance.MoveDownWindow();
            MissionSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Collection)
        {
            CollectionSc.Instance.MoveDownWindow();
            CollectionSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Job)
        {
            JobSc.Instance.MoveDownWindow();
            JobSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.MySpace)
        {
            MySpaceManagerSc.Instance.Init();
            MySpaceManagerSc.Instance.MoveDownWindow();
            MySpaceManagerSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Promote)
        {
            PromoteSc.Instance.AniPlay(false);
            PromoteSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        MenuControl.Instance.ShopMove();
        ShopSc.Instance.gameObject.GetComponent<UIPanel>().depth = 5;
        GameSceneScript.Instance.PromoteBoxItemSetting();
    }

    void JobBtnClicked()
    {
        SoundManager.EffectPlaySound(JobBtn.gameObject, SoundManager.SoundType.BTN_BASE);
        if (GameSceneScript.Instance.isClear)
            return;
        if (MenuControl.Instance.IsSceneMoving)
            return;
        if (GameManager.mainScene == MainScene.Job)
            return;

        if (GameManager.mainScene == MainScene.Collection)
        {
            CollectionSc.Instance.MoveDownWindow();
            CollectionSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Mission)
        {
            MissionSc.Instance.MoveDownWindow();
            MissionSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Shop)
        {
            ShopSc.Instance.MoveDownWindow();
            ShopSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.MySpace)
        {
            MySpaceManagerSc.Instance.Init();
            MySpaceManagerSc.Instance.MoveDownWindow();
            MySpaceManagerSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Promote)
        {
            PromoteSc.Instance.AniPlay(false);
            PromoteSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        MenuControl.Instance.JobMove();
        JobSc.Instance.GetComponent<UIPanel>().depth = 5;
        GameSceneScript.Instance.PromoteBoxItemSetting();
    }
    void MySpaceClicked()
    {
        SoundManager.EffectPlaySound(MySpeace.gameObject, SoundManager.SoundType.BTN_BASE);
        // The lock check comes first, so while MySpace is locked no other condition is looked at,
        // though the sound was still set up above.
        if (isMySpeaceLock)
            return;
        if (GameSceneScript.Instance.isClear)
            return;
        if (MenuControl.Instance.IsSceneMoving)
            return;
        if (GameManager.mainScene == MainScene.MySpace)
            return;

        if (GameManager.mainScene == MainScene.Collection)
        {
            CollectionSc.Instance.MoveDownWindow();
            CollectionSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Mission)
        {
            MissionSc.Instance.MoveDownWindow();
            MissionSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Shop)
        {
            ShopSc.Instance.MoveDownWindow();
            ShopSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Job)
        {
            JobSc.Instance.MoveDownWindow();
            JobSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Promote)
        {
            PromoteSc.Instance.AniPlay(false);
            PromoteSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        MenuControl.Instance.MySpaceMove();
        MySpaceManagerSc.Instance.gameObject.GetComponent<UIPanel>().depth = 5;
        GameSceneScript.Instance.PromoteBoxItemSetting();
    }

    void PromoteBtnClicked()
    {
        SoundManager.EffectPlaySound(PromoteBtn.gameObject, SoundManager.SoundType.BTN_BASE);
        if (GameSceneScript.Instance.isClear)
            return;
        if (MenuControl.Instance.IsSceneMoving || GameManager.mainScene == MainScene.Promote)
            return;

        // The Ingame case is listed with no action because no window is open to close.
        if (GameManager.mainScene == MainScene.Ingame)
        {

        }
        else if (GameManager.mainScene == MainScene.Collection)
        {
            CollectionSc.Instance.MoveDownWindow();
            CollectionSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.MySpace)
        {
            MySpaceManagerSc.Instance.Init();
            MySpaceManagerSc.Instance.MoveDownWindow();
            MySpaceManagerSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Mission)
        {
            MissionSc.Instance.MoveDownWindow();
            MissionSc.Instance.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Shop)
        {
            ShopSc.Instance.MoveDownWindow();
            ShopSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }
        else if (GameManager.mainScene == MainScene.Job)
        {
            JobSc.Instance.MoveDownWindow();
            JobSc.Instance.gameObject.GetComponent<UIPanel>().depth = 4;
        }

        // The Promote case already returned above, so 0 here means the move began from the main
        // game. A value of 1 means another window was lowered first.
        if(GameManager.mainScene == MainScene.Ingame || GameManager.mainScene == MainScene.Promote)
        {
            PromoteDtime = 0;
        }
        else
        {
            PromoteDtime = 1;
        }
        MenuControl.Instance.PromoteMove();
        PromoteSc.Instance.GetComponent<UIPanel>().depth = 5;
        // IsSceneMoving is cleared right after PromoteMove, so the guards in these handlers pass
        // again immediately.
        MenuControl.Instance.IsSceneMoving = false;
        if (GameSceneScript.Instance.TouchTime > 0)
        {
            GameSceneScript.Instance.TouchTime = DataManager.AutoInfo(1, UserData.AutoLevel);
            GameSceneScript.Instance.isStop = false;
        }
        GameSceneScript.Instance.PromoteBoxItemSetting();
    }

    /// <summary>
    /// Options opens without the IsSceneMoving and current-screen checks that the window buttons
    /// make.
    /// </summary>
    void OptionBtnClicked()
    {
        SoundManager.EffectPlaySound(OptionBtn.gameObject, SoundManager.SoundType.BTN_BASE);
        if (GameSceneScript.Instance.isClear)
            return;
        // Auto play is stopped through AutoStopSetting(true) before the options popup opens.
        if (GameSceneScript.Instance.GameState == GameSceneScript.AutoState.Auto)
        {
            GameSceneScript.Instance.AutoStopSetting(true);
        }
        PopupControl.Instance.OptionPopup();
    }

    /// <summary>
    /// Coin and Count come from the caller, while the jewel label reads UserData.Jewel directly.
    /// The N0 format adds group separators and no decimals, so 1234567 shows as 1,234,567 under an
    /// English culture. The method also refreshes the tool-use label.
    /// </summary>
    public void SetTextUI(int Coin, int Count)
    {

        CoinCount.text = Coin.ToString("N0");
        A_HeartCount.text = UserData.Jewel.ToString("N0");
        GameSceneScript.Instance.BoxCount.text = Count.ToString("N0");
        SetEquipHand();
    }

    /// <summary>
    /// Refreshes only the coin and jewel labels, reading both from UserData and leaving the box and
    /// tool labels as they are.
    /// </summary>
    public void SetCoinBar()
    {

        CoinCount.text = UserData.Coin.ToString("N0");
        A_HeartCount.text = UserData.Jewel.ToString("N0");
    }

    public void SetEquipHand()
    {
        // Shows UseCount with a fixed suffix and no N0 formatting, so 1500 appears without
        // separators, unlike the coin labels.
        GameSceneScript.Instance.EquipHandCount.text = UserData.Implement.UseCount.ToString() + "회";
    }

    public void SetUILabel(bool isCheck)
    {
        // Toggles the parent of the box count label, so the label and everything grouped under
        // that parent are shown or hidden together.
        GameSceneScript.Instance.BoxCount.gameObject.transform.parent.gameObject.SetActive(isCheck);
    }

    public void SetBlock(bool isCheck)
    {
        Block.SetActive(isCheck);
    }

    public void MySpeaceLockSetActive()
    {
        // The lock label always shows the required level, for example Lv.5 when MyRoomOpenLevel is
        // 5. This needs a child named Label that holds a UILabel.
        MySpeaceLock.transform.FindChild("Label").GetComponent<UILabel>().text = "Lv."+GameManager.MyRoomOpenLevel;
        // The lock lifts once AutoLevel reaches the open level. With an open level of 5, AutoLevel
        // 4 keeps the button locked and 5 unlocks it. The flag and the lock object are always set
        // together.
        if (UserData.AutoLevel >= GameManager.MyRoomOpenLevel)
        {
            isMySpeaceLock = false;
            MySpeaceLock.SetActive(false);
        }
        else
        {
            isMySpeaceLock = true;
            MySpeaceLock.SetActive(true);
        }
    }
}
