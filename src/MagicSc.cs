/*
 * Plays a gacha box-opening popup. Start loads the BoxData for MageBoxID, wires the retry and OK
 * buttons, and opens once. Each open filters the gacha sets by box type, rolls one or ten rewards,
 * saves them at once, and fills the result UI before a coroutine plays the reveal. AniPlay is
 * shared between that coroutine and Update, which drives the lid rotation. The retry button
 * charges the box cost and repeats the whole open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagicSc : MonoBehaviour
{
    #region Property
    private static MagicSc _Instance;
    /// <summary>
    /// Looks the component up in the scene on first use and caches it; it stays null while no
    /// MagicSc exists.
    /// </summary>
    public static MagicSc Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(MagicSc)) as MagicSc;
            }
            return _Instance;
        }
    }
    #endregion

    /// <summary>
    /// BOX and TEN_BOX use coin sprites and gacha sets of TYPE 1; A_HEART and TEN_A_HEART use jewel
    /// sprites and sets of TYPE 2. The TEN_ variants draw ten times.
    /// </summary>
    public enum TYPE
    {
        BOX,
        A_HEART,
        TEN_BOX,
        TEN_A_HEART,
    }
    
    public TYPE type = TYPE.BOX;

    //박스 파쇄 이미지
    public UISprite BasicBoxImage;
    public UISprite OpenBoxImage;
    public UISprite OpenBoxCapImage;

    //박스 파쇄 오브젝트
    public GameObject BasicBox;
    public GameObject BasicBoxImageObj;
    public GameObject OpenBox;
    public TweenScale LightImage;

    public ObjectRotation CapRot;
    public GameObject Cap;
    public GameObject ResultObj;
    public GameObject GetItem;
    public GameObject[] star = new GameObject[10];
    public GameObject TenResultObj;
    public GameObject[] TenResultItem = new GameObject[10];
    public GameObject TenWhite;

    public UISprite[] ItemUI = new UISprite[2];

    public bool AniPlay = false; //박스 오픈 연출 플레이 중일 때 true

    public GameObject Btn; //연출 끝난 후 나타나는 버튼
    public GameObject ReBtn; //다시하기
    public GameObject OkBtn; //확인
    public UILabel ItemLabel;

    public List<GachaData> gaData = new List<GachaData>();
    public BoxData data;
    public int MageBoxID = 0;
    
	void Start () 
    {
        data = DataReader.Instance.GetBoxData(Instance.MageBoxID);
        UIEventListener.Get(ReBtn).onClick = ReBtnClick;
        UIEventListener.Get(OkBtn).onClick = OkBtnClick;
        GetItemBoxOpen();
	}
	
	/// <summary>
	/// While the opening plays, the lid rotation grows by 0.5 per frame and stops at 200; otherwise
	/// it is held at 20.
	/// </summary>
	void Update () 
    {
        if (AniPlay)
        {
            CapRot.Value += 0.5f;
            if (CapRot.Value >= 200) CapRot.Value = 200;
        }
        else
        {
            CapRot.Value = 20;
        }
	}

    /// <summary>
    /// Rewards are rolled and saved before any animation starts, so the coroutines only reveal
    /// results that already exist.
    /// </summary>
    private void GetItemBoxOpen()
    {
        if (ShopSc.Instance != null)
        {
        }
        
        GachaItemSetting();
        SetBoxImage();
        SetBtnImage();

        if (type == TYPE.BOX || type == TYPE.A_HEART)
        {
            // Stopping by name first means a retry restarts the reveal from the beginning instead
            // of running a second copy alongside the first.
            StopCoroutine("BoxChangeAniPlay");
            StartCoroutine("BoxChangeAniPlay");
        }
        else
        {
            StopCoroutine("TenBoxChangeAniPlay");
            StartCoroutine("TenBoxChangeAniPlay");
        }
    }

    /// <summary>
    /// 박스 파쇄 연출에 사용될 이미지 설정
    /// </summary>
    private void SetBoxImage()
    {
        if (type == TYPE.BOX || type == TYPE.TEN_BOX)
        {
            BasicBoxImage.spriteName = "coin_choose_box_01";
            OpenBoxImage.spriteName = "coin_choose_box_02";
            OpenBoxCapImage.spriteName = "coin_choose_hat";
        }
        else if (type == TYPE.A_HEART || type == TYPE.TEN_A_HEART)
        {
            BasicBoxImage.spriteName = "jewel_choose_box_01";
            OpenBoxImage.spriteName = "jewel_choose_box_02";
            OpenBoxCapImage.spriteName = "jewel_choose_hat";
        }
    }

    /// <summary>
    /// The retry label shows the single cost, or ten times the cost in TEN buy mode. The Box icon
    /// is shown when GoodsType is 0, and the Jewel icon otherwise.
    /// </summary>
    private void SetBtnImage()
    {
        if (data != null)
        {
            if (ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.ONE)
                ReBtn.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = "x" + data.Cost.ToString("N0");
            else if (ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.TEN)
                ReBtn.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = "x" + (data.Cost * 10).ToString("N0");

            if (data.GoodsType == 0)
            {
                ReBtn.transform.FindChild("Box").gameObject.SetActive(true);
                ReBtn.transform.FindChild("Jewel").gameObject.SetActive(false);
            }
            else
            {
                ReBtn.transform.FindChild("Box").gameObject.SetActive(false);
                ReBtn.transform.FindChild("Jewel").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rebuilds the candidate list on every open, keeping only the sets that match the current box
    /// type.
    /// </summary>
    private void GachaItemSetting()
    {
        gaData = new List<GachaData>();

        for (int i = 0; i < DataReader.Instance.GachaDataList.Count; i++ )
        {
            if (type == TYPE.BOX || type == TYPE.TEN_BOX)
            {
                if (DataReader.Instance.GachaDataList[i].TYPE == 1)
                    gaData.Add(DataReader.Instance.GachaDataList[i]);
            }
            else if (type == TYPE.A_HEART || type == TYPE.TEN_A_HEART)
            {
                if (DataReader.Instance.GachaDataList[i].TYPE == 2)
                    gaData.Add(DataReader.Instance.GachaDataList[i]);
            }
        }

        //일반 10회 뽑기
        int drawCount = 1;
        if (type == TYPE.TEN_BOX || type == TYPE.TEN_A_HEART)
            drawCount = 10;

        for (int j = 0; j < drawCount; j++ )
        {
            //아이템 셋 중 한개 선택
            int random = UnityEngine.Random.Range(0, gaData.Count);

            int randomProb = UnityEngine.Random.Range(0, 10000);
            int min = 0;
            int max = 0;

            // Item probabilities are laid end to end as ranges from min to max. Example: with
            // 5000, 3000 and 2000, a roll of 6200 misses 0–5000, then falls in 5000–8000 and
            // awards the second item. If the probabilities add up to less than 10000, a high roll
            // matches nothing, and that draw gives no reward and leaves its UI slot unchanged.
            for (int jj = 0; jj < gaData[random].item.Count; jj++)
            {
                max += gaData[random].item[jj].probability;
                if (randomProb >= min && randomProb < max)
                {
                    GetItemSave(gaData[random].item[jj]);

                    // The draw index j also picks the matching TenResultItem slot.
                    if (type == TYPE.TEN_BOX || type == TYPE.TEN_A_HEART)
                        TenSetItemUI(gaData[random].item[jj], j);
                    else
                        SetItemUI(gaData[random].item[jj]);
                    break;
                }
                // min catches up to the end of the range just tested, so the next item's range
                // starts where this one ended.
                min += gaData[random].item[jj].probability;
            }
        } 
    }

    /// <summary>
    /// 뽑기에서 얻은 아이템 UI로 표현
    /// </summary>
    /// <param name="data">GachaData에서 받아온 데이터</param>
    private void SetItemUI(GachaData.ITEM data)
    {
        if (data.type == 1)
        {
            ItemUI[0].gameObject.SetActive(true);
            ItemUI[1].gameObject.SetActive(false);
            ItemUI[0].spriteName = DataReader.Instance.GetShopData(data.index).Image;
            ItemLabel.text = "코인x" + DataReader.Instance.GetShopData(data.index).GetGoods.ToString("N0");
        }
        else if (data.type == 2)
        {
            ItemUI[0].gameObject.SetActive(true);
            ItemUI[1].gameObject.SetActive(false);
            ItemUI[0].spriteName = DataReader.Instance.GetShopData(data.index).Image;
            ItemLabel.text = "하트석x" + DataReader.Instance.GetShopData(data.index).GetGoods.ToString("N0");
        }
        else
        {
            ItemUI[0].gameObject.SetActive(false);
            ItemUI[1].gameObject.SetActive(true);
            ItemUI[1].spriteName = DataReader.Instance.GetItemData(data.index).Image;
            ItemLabel.text = DataReader.Instance.GetItemData(data.index).Name;
        }
    }

    /// <summary>
    /// 뽑기에서 얻은 아이템 UI로 표현(10회 뽑기)
    /// </summary>
    /// <param name="data">GachaData에서 받아온 데이터</param>
    private void TenSetItemUI(GachaData.ITEM data, int index)
    {
        UISprite storeItem;
        storeItem = TenResultItem[index].transform.FindChild("GetItem/StoreItem").GetComponent<UISprite>();

        UISprite collectionItem;
        collectionItem = TenResultItem[index].transform.FindChild("GetItem/CollectionItem").GetComponent<UISprite>();

        UILabel getItemLabel;
        getItemLabel = TenResultItem[index].transform.FindChild("Label").GetComponent<UILabel>();

        if (data.type == 1)
        {
            storeItem.gameObject.SetActive(true);
            collectionItem.gameObject.SetActive(false);
            storeItem.spriteName = DataReader.Instance.GetShopData(data.index).Image;
            getItemLabel.text = "코인x" + DataReader.Instance.GetShopData(data.index).GetGoods.ToString("N0");
        }
        else if (data.type == 2)
        {
            storeItem.gameObject.SetActive(true);
            collectionItem.gameObject.SetActive(false);
            storeItem.spriteName = DataReader.Instance.GetShopData(data.index).Image;
            getItemLabel.text = "하트석x" + DataReader.Instance.GetShopData(data.index).GetGoods.ToString("N0");
        }
        else
        {
            storeItem.gameObject.SetActive(false);
            collectionItem.gameObject.SetActive(true);
            collectionItem.spriteName = DataReader.Instance.GetItemData(data.index).Image;
            getItemLabel.text = DataReader.Instance.GetItemData(data.index).Name;
        }
    }

    /// <summary>
    /// 뽑기에서 얻은 아이템 저장
    /// </summary>
    /// <param name="data">GachaData에서 받아온 데이터</param>
    private void GetItemSave(GachaData.ITEM data)
    {
        if (data.type == 1)
        {
            UserData.Coin += DataReader.Instance.GetShopData(data.index).GetGoods;
            UserData.CumulativeCoin += DataReader.Instance.GetShopData(data.index).GetGoods; //누적코인값
            if (GameSceneScript.Instance != null)
                GameSceneScript.Instance.EquipCoin();
        }
        else if (data.type == 2)
        {
            UserData.Jewel += DataReader.Instance.GetShopData(data.index).GetGoods;
            if (GameSceneScript.Instance != null)
                GameSceneScript.Instance.EquipCoin();
        }
        else if (data.type == 3)
        {
            UserData.AddItem(data.index);
            if (GameSceneScript.Instance != null)
                GameSceneScript.Instance.CollectionComplete();
        }

        // Saving happens after every single draw, so a ten-draw saves locally and to the cloud ten
        // times.
        DataManager.Instance.DriveSaveData();
        GPSManager.Instance.SaveToCloud();
    }
    #region Animator
    /// <summary>
    /// The shake runs for 3 seconds, but at 2.0 seconds its iTween component is destroyed, which
    /// ends it early as the box opens. The light appears at 1.5 seconds, the box opens at 2.0
    /// seconds, the result appears at 2.5 seconds, and the buttons appear at 3.5 seconds.
    /// </summary>
    IEnumerator BoxChangeAniPlay()
    {
        AniPlay = true;

        Btn.SetActive(false);
        BasicBoxImageObj.SetActive(true);
        OpenBox.SetActive(false);

        ResultObj.SetActive(false);

        iTween.ShakePosition(BasicBox.gameObject,iTween.Hash("x", 0.03f, "y", 0.01f
            ,"time",3.0f));

        yield return new WaitForSeconds(1.5f);

        LightImage.gameObject.SetActive(true);

        LightAniPlay();

        yield return new WaitForSeconds(0.5f);

        LightImage.GetComponent<TweenAlpha>().ResetToBeginning();
        LightImage.GetComponent<TweenAlpha>().Play(true);

        if (BasicBox.GetComponent<iTween>())
        {
            Destroy(BasicBox.GetComponent<iTween>());
        }

        BasicBoxImageObj.SetActive(false);
        OpenBox.SetActive(true);
        CapAniPlay();
        StarAniPlay();

        // Clearing the flag here makes Update reset the lid rotation to 20 just as the open box is
        // shown.
        AniPlay = false;

        yield return new WaitForSeconds(0.5f);

        LightImage.gameObject.SetActive(false);
        // The light's alpha is restored after its fade, so the next run starts it fully visible.
        LightImage.GetComponent<UISprite>().alpha = 1;

        GetItemAniPlay();
        yield return new WaitForSeconds(1.0f);

        Btn.SetActive(true);
    }

    IEnumerator TenBoxChangeAniPlay()
    {
        AniPlay = true;

        Btn.SetActive(false);
        BasicBoxImageObj.SetActive(true);
        OpenBox.SetActive(false);
        TenWhite.SetActive(false);

        // Hides every result slot so a retry starts from an empty grid.
        for (int i = 0; i < TenResultItem.Length; i++ )
            TenResultItem[i].SetActive(false);

        iTween.ShakePosition(BasicBox.gameObject, iTween.Hash("x", 0.03f, "y", 0.01f
            , "time", 3.0f));

        yield return new WaitForSeconds(1.5f);

        LightImage.gameObject.SetActive(true);

        LightAniPlay();

        yield return new WaitForSeconds(0.5f);

        LightImage.GetComponent<TweenAlpha>().ResetToBeginning();
        LightImage.GetComponent<TweenAlpha>().Play(true);

        if (BasicBox.GetComponent<iTween>())
        {
            Destroy(BasicBox.GetComponent<iTween>());
        }

        BasicBoxImageObj.SetActive(false);
        OpenBox.SetActive(true);
        TenWhite.SetActive(true);
        CapAniPlay();
        StarAniPlay();

        AniPlay = false;

        yield return new WaitForSeconds(0.5f);

        LightImage.gameObject.SetActive(false);
        LightImage.GetComponent<UISprite>().alpha = 1;

        StartCoroutine(GetTenItemAniPlay());
        // Slots appear 0.2 seconds apart, so the last one starts after 1.8 seconds; waiting 0.3 ×
        // 10 = 3.0 seconds lets the buttons appear only after the whole grid is shown.
        yield return new WaitForSeconds(0.3f * TenResultItem.Length);

        Btn.SetActive(true);
    }

    private void LightAniPlay()
    {
        LightImage.ResetToBeginning();
        LightImage.Play(true);
    }

    private void CapAniPlay()
    {
        Cap.GetComponent<TweenPosition>().ResetToBeginning();
        Cap.GetComponent<TweenPosition>().Play(true);
    }

    private void StarAniPlay()
    {
        for (int i = 0; i < star.Length; i++)
        {
            star[i].GetComponent<TweenPosition>().ResetToBeginning();
            star[i].GetComponent<TweenPosition>().Play(true);
        }
    }

    private void GetItemAniPlay()
    {
        ResultObj.SetActive(true);
        ResultObj.GetComponent<TweenAlpha>().ResetToBeginning();
        ResultObj.GetComponent<TweenAlpha>().Play(true);
        GetItem.GetComponent<TweenPosition>().ResetToBeginning();
        GetItem.GetComponent<TweenPosition>().Play(true);
    }

    /// <summary>
    /// Shows slot 0 at once and each later slot 0.2 seconds after the one before it, restarting
    /// each slot's position and alpha tweens.
    /// </summary>
    IEnumerator GetTenItemAniPlay()
    {
        TenResultItem[0].SetActive(true);

        TenResultItem[0].GetComponent<TweenPosition>().ResetToBeginning();
        TenResultItem[0].GetComponent<TweenPosition>().Play(true);
        TenResultItem[0].GetComponent<TweenAlpha>().ResetToBeginning();
        TenResultItem[0].GetComponent<TweenAlpha>().Play(true);

        for (int i = 1; i < TenResultItem.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);
            TenResultItem[i].SetActive(true);
            TenResultItem[i].GetComponent<TweenPosition>().ResetToBeginning();
            TenResultItem[i].GetComponent<TweenPosition>().Play(true);
            TenResultItem[i].GetComponent<TweenAlpha>().ResetToBeginning();
            TenResultItem[i].GetComponent<TweenAlpha>().Play(true);
        }
    }

    #endregion

    #region ButtonClick
    /// <summary>
    /// Cost is the box cost, or ten times it in TEN buy mode. GoodsType 0 is paid from Coin and any
    /// other value from Jewel. If the balance is too low, a popup opens and no new draw happens.
    /// </summary>
    void ReBtnClick(GameObject obj)
    {
        if (data != null)
        {
            int cost = 0;
            if (ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.ONE)
            {
                cost = data.Cost;
            } 
            else if (ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.TEN)
            {
                cost = data.Cost * 10;
            }

            if (GameSceneScript.Instance != null)
            {
                if (data.GoodsType == 0)
                {
                    GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
                    if (cost > UserData.Coin)
                    {
                        PopupControl.Instance.ExceptionPopup();
                        return;
                    }
                    UserData.Coin -= cost;
                }
                else
                {
                    GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
                    if (cost > UserData.Jewel)
                    {
                        PopupControl.Instance.ExceptionPopup();
                        return;
                    }
                    UserData.Jewel -= cost;
                }
                // Refreshes the displayed balances after the deduction, before the new open rolls
                // and saves its rewards.
                GameSceneScript.Instance.EquipCoin();
            }
        }
        GetItemBoxOpen();
    }

    void OkBtnClick(GameObject obj)
    {
        PopupControl.Instance.PopupDestroy();
    }
    #endregion
}
