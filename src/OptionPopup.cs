/*
 * Runs the options screen: three on/off keys kept in UserData and saved through DataManager, cloud
 * save and load through GPSManager, and buttons for other popups, outside links, the leaderboard
 * and the credits. OnEnable matches each toggle sprite to its key and wires every button. Save
 * always stores locally first and uploads only while GPSManager reports a login. Load is guarded
 * by isLoading so repeated taps start nothing more, and a status label gives feedback that
 * PopupOff hides after four seconds on failure.
 */
using UnityEngine;
using System.Collections;

public class OptionPopup : MonoBehaviour {

	private static OptionPopup _Instance;
	public GameObject Sound_On;
	public GameObject Effect_On;
	public GameObject SaveBtn;					// 클라우드에 서버를 통해 데이터 저장(전체 데이터)
	public GameObject LoadBtn;					// 클라우드으로 부터 받은 데이터를 서버를 통해 불러옴(전체 데이터)
	public GameObject FacebookBtn;				// 페이스북 페이지로 연결
	public GameObject CafeBtn;					// 카페로 연결
	public GameObject AttendanceBtn;			// 출석체크 팝업버튼
	public GameObject TutorialBtn;				// 튜토리얼 팝업버튼
	public GameObject CouponBtn;				// 쿠폰 팝업버튼
	public GameObject ErrorBtn;					// 오류신고 버튼
	public GameObject CreditBtn;				// 제작진 화면 이동 버튼
	public GameObject BackBtn;
	public GameObject SaveLabel;				// 저장/로딩 안내 레이블
	public GameObject PushSendBtn;				// 푸쉬알림 전송 on/off
	public GameObject StoryBtn;					// 자세한 이야기
	public GameObject ShowBtn;					// 명예의 전당 버튼 
	public GameObject GoogleLogOutBtn;			// 구글 로그아웃 버튼
	/// <summary>
	/// Set when a cloud load starts; within this class it is cleared only in OnEnable, so a load
	/// can start once per opening.
	/// </summary>
	public bool isLoading;

	/// <summary>
	/// On first access FindObjectOfType searches the scene and caches the result, which stays null
	/// if no OptionPopup exists.
	/// </summary>
	public static OptionPopup Instance {
		get { if ( _Instance == null ) {
				_Instance = FindObjectOfType(typeof(OptionPopup)) as OptionPopup;
			}
			return _Instance;
		}
	}

	void OnEnable() {
		// A key of 1 means on, and any other value shows off; all three toggles share the sound_on
		// and sound_off sprites.
		if (UserData.SoundKey==1) {Sound_On.GetComponent<UISprite>().spriteName="sound_on";}
		else {Sound_On.GetComponent<UISprite>().spriteName="sound_off";}
		if (UserData.EffectKey==1) {Effect_On.GetComponent<UISprite>().spriteName="sound_on";}
		else {Effect_On.GetComponent<UISprite>().spriteName="sound_off";}
		if (UserData.PushKey==1) {PushSendBtn.GetComponent<UISprite>().spriteName="sound_on";}
		else {PushSendBtn.GetComponent<UISprite>().spriteName="sound_off";}

		UIEventListener.Get(Sound_On).onClick = SoundClick;
		UIEventListener.Get(Effect_On).onClick = EffectClick;
		UIEventListener.Get(SaveBtn).onClick = SaveClick;
		UIEventListener.Get(LoadBtn).onClick = LoadClick;
		UIEventListener.Get(FacebookBtn).onClick = FacebookBtnClick;
		UIEventListener.Get(CafeBtn).onClick = CafeBtnClick;
		UIEventListener.Get(AttendanceBtn).onClick = AttendanceBtnClick;
		UIEventListener.Get(CouponBtn).onClick = CouponBtnClick;
		UIEventListener.Get(TutorialBtn).onClick = TutorialBtnClick;
		UIEventListener.Get(ErrorBtn).onClick = ErrorBtnClick;
		UIEventListener.Get(CreditBtn).onClick = CreditClick;
		UIEventListener.Get(BackBtn).onClick = BackClick;
		UIEventListener.Get(PushSendBtn).onClick = PushClick;
		UIEventListener.Get(StoryBtn).onClick = StoryClick;
		UIEventListener.Get(ShowBtn).onClick = ShowClick;
		UIEventListener.Get(GoogleLogOutBtn).onClick = GoogleLogOutClick; 

		isLoading = false;
	}

	void SoundClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		// Flips SoundKey between 0 and 1, saves it, and calls SoundManager.SoundPlay so the change
		// applies now; the effect and push toggles only save.
		if (UserData.SoundKey==0) {
			UserData.SoundKey=1;
			DataManager.SaveSoundKey(string.Empty);
			SoundManager.SoundPlay();
			Sound_On.GetComponent<UISprite>().spriteName="sound_on";
		} else {
			UserData.SoundKey=0;
			DataManager.SaveSoundKey(string.Empty);
			SoundManager.SoundPlay();
			Sound_On.GetComponent<UISprite>().spriteName="sound_off";
		}
	}

	void EffectClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		if (UserData.EffectKey==0) {
			UserData.EffectKey=1;
			DataManager.SaveEffectKey(string.Empty);
			Effect_On.GetComponent<UISprite>().spriteName="sound_on";
		} else {
			UserData.EffectKey=0;
			DataManager.SaveEffectKey(string.Empty);
			Effect_On.GetComponent<UISprite>().spriteName="sound_off";
		}
	}

	void PushClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		// The push toggle tests for 1 rather than 0, so any value other than 1 turns it on.
		if (UserData.PushKey==1) {
			PushSendBtn.GetComponent<UISprite>().spriteName="sound_off";
			UserData.PushKey=0;
			DataManager.SavePushKey(string.Empty);
		} else {
			PushSendBtn.GetComponent<UISprite>().spriteName="sound_on";
			UserData.PushKey=1;
			DataManager.SavePushKey(string.Empty);
		}
	}
	
	// 저장하기 클릭시 클라우드에 개인별 데이터 저장
	void SaveClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );

		// The local save runs before the login check, so it happens even when the upload is
		// skipped.
		DataManager.Instance.AllSave(string.Empty);
			
		if (GPSManager.Instance.CheckLogin()) {
			// The data is prepared by DriveSaveData before SaveToCloud uploads it; the saving
			// message gets no timer here.
			DataManager.Instance.DriveSaveData();
			GPSManager.Instance.SaveToCloud();
			SaveLabel.GetComponent<UILabel>().text = "데이터를 저장하고 있습니다.";
			SaveLabel.SetActive(true);
		} else {
			SaveLabel.GetComponent<UILabel>().text = "인터넷 연결 후 시도해 주세요.";
			SaveLabel.SetActive(true);
			// PopupOff hides the message after four seconds.
			StartCoroutine("PopupOff");
		}
	}

	// 불러오기 클릭시 클라우드에서 개인별 데이터를 받아옴
	void LoadClick(GameObject obj) {
		// A tap while a load runs does nothing, not even the button sound.
		if (!isLoading) {
			if (GPSManager.Instance.CheckLogin()) {
				isLoading = true;
				SaveLabel.GetComponent<UILabel>().text = "데이터를 로딩 중 입니다.";
				SaveLabel.SetActive(true);
				SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE );
				GPSManager.Instance.LoadFromCloud();
			} else {
				SaveLabel.GetComponent<UILabel>().text = "인터넷 연결 후 시도해 주세요.";
				SaveLabel.SetActive(true);
				StartCoroutine("PopupOff");
			}
		}
	}

	void FacebookBtnClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		Application.OpenURL("http://www.facebook.com/examplestudio/");
	}

	void CafeBtnClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		Application.OpenURL("http://cafe.naver.com/examplecafe");
	}

	void AttendanceBtnClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		PopupControl.Instance.AttendancePopup();
		// Mode 2 is passed here; the sign-up reward popup passes 1.
		AttendancePopup.Instance.SetInfo(2);
	}

	void CouponBtnClick(GameObject obj) {
		SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		PopupControl.Instance.CouponPopup();
	}
	
	void TutorialBtnClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		PopupControl.Instance.TutorialPopup();
	}

	void ErrorBtnClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		// Opens the mail client with a prefilled address, subject and body.
		Application.OpenURL("mailto:support@studio.example?subject=EmailSubject&body=Message");
	}

	void CreditClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		// Moves to the credits before closing this popup.
		MenuControl.Instance.CreditMove();
		PopupControl.Instance.PopupDestroy();
	}

	void StoryClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		PopupControl.Instance.StroyPopup();
	}

	void RankClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
	}

	void ShowClick(GameObject obj) {
		SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		GPSManager.Instance.ShowLeaderBoard();
	}

	void GoogleLogOutClick(GameObject obj) {
		GPSManager.Instance.LogoutGPS();
	}

	public void ActiveLabel () {
		// Public so code outside this popup can hide the status label, for example when a save or
		// load finishes.
		SaveLabel.SetActive(false);
	}

	// 옵션팝업 창 닫기
	void BackClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		// Closing the options while auto play runs calls AutoStopSetting(false) first.
		if (GameSceneScript.Instance.GameState == GameSceneScript.AutoState.Auto) GameSceneScript.Instance.AutoStopSetting(false);
		PopupControl.Instance.PopupDestroy();
	}

	// 안내 레이블 잠시 후 숨기기
	IEnumerator PopupOff() {
		yield return new WaitForSeconds(4f);
		// Goes through the static Instance, which searches the scene again if the cached reference
		// is null.
		Instance.ActiveLabel();
	}
}
