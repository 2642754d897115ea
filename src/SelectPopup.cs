/*
 * Shows the item just received, with its grade stars and three choices: collection, gold, or the
 * cooldown-gated CF option. Each choice hands an index to GameSceneScript.ClearResult. Every time
 * the pop-up is enabled it rewires the buttons and sets the CF button's BackImage overlay. The
 * overlay is hidden when the cooldown is over and a CF slot is free, full when no slot is free,
 * and shrinking through an iTween value tween while the cooldown runs. GameManager.PopupState
 * chooses between the received-item layout and the stored-item layout.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Result popup(선택창)
/// </summary>

public class SelectPopup : MonoBehaviour {

	private static SelectPopup _Instance;

	public static SelectPopup Instance
	{
		get
		{
			// The instance is cached after the first lookup and stays null if no SelectPopup is in
			// the scene.
			if(_Instance == null)
			{
				_Instance = FindObjectOfType(typeof(SelectPopup)) as SelectPopup;
			}
			return _Instance;
		}
	}

	public GameObject CollectionBtn;
	public GameObject GoldBtn;
	public GameObject CFBtn;
	public GameObject BackBtn;
	public GameObject EmptyStar;

	public UISprite ItemImage;
	public UILabel ItemName;
	public UILabel StateLabel;

	public UILabel CollectionLabel;
	public UILabel CFLabel;
	public UILabel GoldLabel;

	public UILabel CFCount;
	public UILabel GoldCount;

	public int Cost;
	public int CFCost;

    /// <summary>
    /// Filled by UserData.CFResultIndex in OnEnable and stamped with the click time in CFClick.
    /// </summary>
    UserData.SaveTime Temp;  

	public Transform CoinIon;
	public Transform CFCoinIon;

	float FillValue = 1f;

	void OnEnable ()
	{
		// Plain assignment replaces any earlier handler, so enabling the pop-up again does not
		// stack duplicate click handlers.
		UIEventListener.Get(CFBtn).onClick = CFClick;
		UIEventListener.Get(GoldBtn).onClick = GoldClick;
		UIEventListener.Get(CollectionBtn).onClick = CollectionClick;
        
        FillValue = 1f;

        if(UserData.GCool.GResultCool <= 0f)
        {
            Temp = UserData.CFResultIndex();
            if(Temp != null)
            {
                CFBtn.transform.FindChild("BackImage").gameObject.SetActive(false);
            }
            else
            {
                CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = FillValue;
                CFBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
            }
        }
        else
        {
			// FillValue is the share of the cooldown still left: with CfTime 60 and 15 gone, 1 -
			// 15/60 = 0.75.
			FillValue = 1f - (UserData.GCool.GResultCool / GameManager.CfTime);
            Debug.Log(FillValue);
            Debug.Log(UserData.GCool.GResultCool);
            CFBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
			// For reward 10093 the overlay is shown full and no tween is started.
			if(GameSceneScript.Instance.RewardID == 10093)
			{
				CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = 1f;
			}
			else
			{
            	TimeEffect();
			}
        }
		UIEventListener.Get(BackBtn).onClick = BackClick;
		if (GameManager.PopupState == State.Select_GetItem)
		{
			GetItemSet();
		}
		else if (GameManager.PopupState == State.Select_StoreItem)
		{
			StoreItemSet();
		}
	}

    public void TimeEffect()
    {
        CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = FillValue;
        Hashtable mEffectValue = new Hashtable();
        mEffectValue.Add("from", FillValue);
        mEffectValue.Add("to", 0f);
        mEffectValue.Add("onupdateTarget", this.gameObject);
        mEffectValue.Add("onupdate", "TimeImageAni");
        mEffectValue.Add("onCompleteTarget", this.gameObject);
        mEffectValue.Add("onComplete", "TimeEffectEnd");
		// The tween runs from FillValue down to 0 over CfTime times FillValue seconds; with
		// FillValue 0.75 and CfTime 60 that is 45 seconds.
		mEffectValue.Add("time", GameManager.CfTime * FillValue);
        // iTween calls TimeImageAni with each value and TimeEffectEnd once at the end, both on
        // this object.
        iTween.ValueTo(CFBtn.transform.FindChild("BackImage").gameObject, mEffectValue);
    }

    void TimeImageAni(float value)
    {
        
        CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = value;
    }

    void TimeEffectEnd()
    {
        // Sets the full cooldown value, which CFTimeSc takes as finished and zeroes, hides the
        // overlay and resets its fill to 1 for the next tween.
        UserData.GCool.GResultCool = GameManager.CfTime;
		CFBtn.transform.FindChild("BackImage").gameObject.SetActive(false);
        CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = 1f;
    }

	/// <summary>
	/// result(획득 아이템)
	/// </summary>
	void GetItemSet ()
	{
		BackBtn.SetActive(false);
		int RewardId = GameSceneScript.Instance.RewardID;
		ItemData Item = DataReader.Instance.GetItemData(RewardId);
		ItemImage.spriteName = Item.Image;
		ItemName.text = Item.Name;
		// Format string 102 takes the count the player owns of this item, with thousands
		// separators.
		StateLabel.text = string.Format(UIString.StringData(102), UserData.GetItem(Item.ID).Count.ToString("N0"));
		CollectionLabel.text = UIString.StringData(201);
		GoldLabel.text = UIString.StringData(200);
		CFLabel.text = UIString.StringData(202);
		CFCount.text = "x" + Item.CFCost.ToString();
		GoldCount.text = "x" + Item.Cost.ToString();
		this.Cost = Item.Cost;
		this.CFCost = Item.CFCost;
		GameObject[] Star = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			Star[i] = EmptyStar.transform.FindChild("Star_" + (i + 1).ToString()).gameObject;
		}
		// Grades 1 to 5 show that many grade_star_0 stars. Grades 6 to 10 reuse the same five
		// slots with grade_star_1, so grade 7 shows two stars and hides slots 3 to 5. Any other
		// grade leaves the stars as they were.
		int GradeNum = (DataReader.Instance.GetItemData(RewardId)).Grade;
		if (GradeNum < 6)
		{
			for (int i = 0; i < GradeNum; i++)
			{
				Star[i].GetComponent<UISprite>().spriteName = "grade_star_0";
				Star[i].SetActive(true);
			}
			for (int i = GradeNum; i < 5; i++)
			{
				Star[i].SetActive(false);
			}
		}
		else if (GradeNum >= 6 && GradeNum < 11)
		{
			for (int i = 0; i < GradeNum - 5; i++)
			{
				Star[i].GetComponent<UISprite>().spriteName = "grade_star_1";
				Star[i].SetActive(true);
			}
			for (int i = GradeNum - 5; i < 5; i++)
			{
				Star[i].SetActive(false);
			}
		}

		// Reward 10093 shows both overlays, the fixed state text from string 107, and no stars.
		if (RewardId == 10093)
		{
			GoldBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
			CFBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
			StateLabel.text = UIString.StringData(107);
			EmptyStar.SetActive(false);
		}
		else
		{
			GoldBtn.transform.FindChild("BackImage").gameObject.SetActive(false);
			// Grades 99 and 101 hide the whole star row.
			if (GradeNum != 99 && GradeNum != 101)
			{
				EmptyStar.SetActive(true);
			}
			else
			{
				EmptyStar.SetActive(false);
			}
		}

		SetBoxIcon();
	}

	void SetBoxIcon()
	{
		// Moves each coin icon left of its count by about half the text width, using integer
		// division: fontSize 20 and text "x150" give -(10 * 4 / 2) - 4 = -24.
		CoinIon.localPosition = new Vector3(-(GoldCount.fontSize / 2 * GoldCount.text.Length / 2) - 4, 15, 0);
		CFCoinIon.localPosition = new Vector3(-(CFCount.fontSize / 2 * CFCount.text.Length / 2) - 4, 15, 0);
	}

	/// <summary>
	/// 획득했던 아이템 팝업!
	/// </summary>
	void StoreItemSet ()
	{
		BackBtn.SetActive(true);
	}

	void CollectionClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		if (GameManager.PopupState == State.Select_GetItem)
		{
			// ClearResult takes 0 for collection, 1 for CF and 2 for gold, and runs only in the
			// received-item state.
			GameSceneScript.Instance.ClearResult(0);
		}
	}

	void GoldClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		if (GameManager.PopupState == State.Select_GetItem)
		{
			GameSceneScript.Instance.ClearResult(2);
		}
	}

	void CFClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		// CFCost is handed to UIManager before the cooldown timers start and the result is
		// cleared. No slot while the cooldown runs or all twelve are used: the gauge covers the button.
		if (Temp == null) return;
		UIManager.Instance._Gold = CFCost;
        Temp.ClickTime = DateTime.Now;
        CFTimeSc.Instance.StartTime(false);
		
		CFTimeSc.Instance.StartCoolTime (TimeType.GetResult, GameManager.SaveRIndex);
		if (GameManager.PopupState == State.Select_GetItem)
		{
			GameSceneScript.Instance.ClearResult(1);
		}
	}

	void BackClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
}
