/*
 * Shows a reward item and lets the player accept it, buy it with gold, or take the cooldown
 * choice, whose BackImage sprite acts as a fill gauge. OnEnable wires the buttons and reads
 * UserData.GCool.GResultCool: with no cooldown left, the gauge is hidden when
 * UserData.CFResultIndex returns a slot and shown full when it returns null. While a cooldown
 * runs, OnEnable hands off to TimeEffect, whose iTween drains the fill and then resets the
 * cooldown in TimeEffectEnd. GetItemSet fills the labels, prices and stars for
 * GameSceneScript.Instance.RewardID, and each choice ends by calling ClearResult with 0, 1 or 2.
 */
using UnityEngine;
using System.Collections;

public class GetItemPopup : MonoBehaviour {

	private static GetItemPopup _Instance;
	public GameObject OKBtn;
	public GameObject GoldBtn;
	public GameObject CFBtn;
	public GameObject BackBtn;

	public GameObject EmptyStar;

	public UISprite ItemImage;
	public UILabel ItemName;
	
	public UILabel StateLabel;
	public UILabel OkLabel;
	public UILabel CFLabel;
	public UILabel GoldLabel;
	
	public UILabel CFCount;
	public UILabel GoldCount;

	public Transform CoinIon;
	public Transform CFCoinIon;

	public int Cost;
	public int CFCost;
	
	/// <summary>
	/// Slot from UserData.CFResultIndex, assigned only in OnEnable when no cooldown remains;
	/// CFClick stamps its ClickTime, so it holds whatever the last such enable found.
	/// </summary>
	UserData.SaveTime Temp;
	/// <summary>
	/// Share of the gauge still filled, from 0 to 1, reset to 1 on every enable before the cooldown
	/// check.
	/// </summary>
	float FillValue = 1f;
	
	public static GetItemPopup Instance {
		get { if ( _Instance == null ) {
				_Instance = FindObjectOfType(typeof(GetItemPopup)) as GetItemPopup;
			}
			return _Instance;
		}
	}
	
    void OnEnable () {
		// 버튼 리스너 연결
		UIEventListener.Get(CFBtn).onClick = CFClick;
		UIEventListener.Get(OKBtn).onClick = OkClick;
		UIEventListener.Get(GoldBtn).onClick = GoldClick;

		// 쿨타임 체크
		FillValue = 1f;

		if (UserData.GCool.GResultCool<=0) {
			Temp = UserData.CFResultIndex();
			
			if (Temp!=null) {
				CFBtn.transform.FindChild("BackImage").gameObject.SetActive(false);
			} else {
				CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = FillValue;
				CFBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
			}
		} else {
			// GResultCool counts the seconds gone, so the fill is the share of CfTime still left.
			FillValue = 1f - UserData.GCool.GResultCool / GameManager.CfTime;
			CFBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
			// Reward 10093 keeps the gauge full with no tween, which matches GetItemSet showing
			// both button overlays for that ID.
			if (GameSceneScript.Instance.RewardID==10093) {
				CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = 1f;
			} else {
				TimeEffect();
			}
		}

		UIEventListener.Get(BackBtn).onClick = BackClick;

		// Labels, prices and stars are filled only when the popup opens in the Base_GetItem state.
		if (GameManager.PopupState==State.Base_GetItem) GetItemSet();
	}

	public void TimeEffect () {
		CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = FillValue;
		Hashtable hash = new Hashtable();
		hash.Add( "from", FillValue );
		hash.Add( "to", 0f );
		hash.Add( "onupdateTarget", gameObject );
		hash.Add( "onupdate", "TimeImageAni" );
		hash.Add( "onCompleteTarget", gameObject );
		hash.Add( "onComplete", "TimeEffectEnd" ); 
		// The duration scales with the fill left: with CfTime 60 and FillValue 0.75 the drain
		// lasts 60 × 0.75 = 45 seconds.
		hash.Add( "time", GameManager.CfTime*FillValue );
		// The tween runs on the BackImage object but reports to this popup, which gets
		// TimeImageAni on each step and TimeEffectEnd at the end.
		iTween.ValueTo( CFBtn.transform.FindChild("BackImage").gameObject, hash ); 
	}

	void TimeImageAni(float value) {
		CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = value;
	}
	void TimeEffectEnd() {
		// Sets GResultCool to the full CfTime, which CFTimeSc takes as finished and zeroes, hides
		// the gauge and puts its fill back to 1 for the next run.
		UserData.GCool.GResultCool = GameManager.CfTime;
		CFBtn.transform.FindChild("BackImage").gameObject.SetActive(false);
		CFBtn.transform.FindChild("BackImage").GetComponent<UISprite>().fillAmount = 1f;
	}
	
	// 문구 및 버튼 할당
	void GetItemSet() {
		// With Back hidden, the popup can only close through the three choice buttons in this
		// state.
		BackBtn.SetActive(false);

		int ItemID = GameSceneScript.Instance.RewardID;
		ItemData CurItem = DataReader.Instance.GetItemData(ItemID);

		ItemImage.spriteName = CurItem.Image;
		ItemName.text = CurItem.Name;

		StateLabel.text = UIString.StringData(103);
		OkLabel.text = UIString.StringData(201);
		GoldLabel.text = UIString.StringData(200);
		CFLabel.text = UIString.StringData(202);

		CFCount.text = "x"+CurItem.CFCost;
		GoldCount.text = "x"+CurItem.Cost;

		Cost = CurItem.Cost;
		// Both prices are kept in fields; CFClick passes CFCost on to UIManager.
		CFCost = CurItem.CFCost;

		GameObject[] Star = new GameObject[5];
		for (int i = 0 ; i < 5 ; i++ ){
			Star[i] = EmptyStar.transform.FindChild("Star_"+(i+1)).gameObject;
		}
		
		// 각 별점에 맞추어 할당
		int ItemGrade = DataReader.Instance.GetItemData(ItemID).Grade;
		// Grades 1 to 5 light that many grade_star_0 sprites, and grades 6 to 10 reuse the same
		// five slots with grade_star_1, so grade 8 lights three. Any other grade leaves the stars
		// as they were.
		if (ItemGrade<6) {
			for (int i = 0 ; i < ItemGrade ; i++ ){
				Star[i].GetComponent<UISprite>().spriteName="grade_star_0";
				Star[i].SetActive(true);
			}
			for (int i = ItemGrade ; i < 5 ; i++ ){
				Star[i].SetActive(false);
			}
		} else if (ItemGrade>=6 && ItemGrade<11) {
			for (int i = 0 ; i < ItemGrade-5 ; i++ ){
				Star[i].GetComponent<UISprite>().spriteName="grade_star_1";
				Star[i].SetActive(true);
			}
			for (int i = ItemGrade-5 ; i < 5 ; i++ ){
				Star[i].SetActive(false);
			}
		}

		if (ItemID==10093) { // 보석 즉시 획득 아이템 조건
			GoldBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
			CFBtn.transform.FindChild("BackImage").gameObject.SetActive(true);
			StateLabel.text = UIString.StringData(107);

			EmptyStar.SetActive(false);
		} else { // 일반 아이템은 금화버튼 활성, 등급 99, 101은 별 숨김
			GoldBtn.transform.FindChild("BackImage").gameObject.SetActive(false);
			// The star row is hidden for grades 99 and 101.
			if (ItemGrade!=99 && ItemGrade!=101)
				EmptyStar.SetActive(true);
			else 
				EmptyStar.SetActive(false);
		}

		// 코인 아이콘 위치를 문자 끝에 맞추기
		SetBoxIcon();
	}

	void SetBoxIcon() {
		// Integer math shifts the icon by about a quarter of fontSize per character: fontSize 20
		// and text "x150" give -(20/2*4/2)-4 = -24.
		CoinIon.localPosition = new Vector3(-(GoldCount.fontSize/2*GoldCount.text.Length/2)-4, 15f);
		CFCoinIon.localPosition = new Vector3(-(CFCount.fontSize/2*CFCount.text.Length/2)-4, 15f);
	}

	// 확인 눌렀을 때
	void OkClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
        if (GameManager.PopupState == State.Base_GetItem)
        {
			GameSceneScript.Instance.ClearResult(0);
		}
	}

	// 금액으로 구매 눌렀을 때
	void GoldClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
        if (GameManager.PopupState == State.Base_GetItem)
        {
			GameSceneScript.Instance.ClearResult(2);
		}
	}

	// 쿨타임 버튼 눌렀을 때 쿨타임 시작
	void CFClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		// No slot while the cooldown runs or all twelve are used: the gauge covers the button.
		if (Temp == null) return;
		UIManager.Instance._Gold = CFCost;

		// The click time is recorded on the saved slot before CFTimeSc starts the timer and the
		// cooldown for GameManager.SaveRIndex.
		Temp.ClickTime = System.DateTime.Now;
		CFTimeSc.Instance.StartTime(false);
		CFTimeSc.Instance.StartCoolTime(TimeType.GetResult,GameManager.SaveRIndex);

        if (GameManager.PopupState == State.Base_GetItem)
        {
			// Choice 1 marks the cooldown path; OkClick sends 0 and GoldClick sends 2.
			GameSceneScript.Instance.ClearResult(1);
		}
	}

	// 취소 눌렀을 떄
	void BackClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		PopupControl.Instance.PopupDestroy();
	}
	
	
}
