/*
 * Asks whether to finish the current space phase at once and shows its cash price. On start it
 * copies MySpaceManagerSc's sMydata and, by its Build value (0 for collecting, 1 for building),
 * works out the price and wires the buttons. OK closes the popup, then calls the matching
 * immediate-commit method on MySpaceManagerSc, whose shortage message then stays on screen.
 */
using UnityEngine;

public class ImmediateCommitPopupSc : MonoBehaviour {

	private static ImmediateCommitPopupSc _Instance;
	public GameObject CancelBtn, OkBtn, BackBtn;
	public UILabel CashCount;
	public UILabel InfoText;

	UserData.SaveMySpaceData sMydata;

	public static ImmediateCommitPopupSc Instance {
		get { if ( _Instance == null ) {
				_Instance = FindObjectOfType(typeof(ImmediateCommitPopupSc)) as ImmediateCommitPopupSc;
			}
			return _Instance;
		}
	}

	// Use this for initialization
	void Start () {
		SetInfo();
	}

	void SetInfo() {
		sMydata = MySpaceManagerSc.Instance.sMydata;

		if (sMydata.Build == 0) { // 수집완료시
			int fullCount = 0, curTotalCount = 0;
			// Sums the counts the phase needs and the counts owned, capping each owned count at
			// the need so extra copies don't lower the price.
			for (int i = 0; i < sMydata.data[sMydata.BuildPhase].item.Count; i++) {
				fullCount += sMydata.data[sMydata.BuildPhase].item[i].Item_Count;
				if (UserData.GetItem(sMydata.data[sMydata.BuildPhase].item[i].Item_ID).Count <= sMydata.data[sMydata.BuildPhase].item[i].Item_Count)
					curTotalCount += UserData.GetItem(sMydata.data[sMydata.BuildPhase].item[i].Item_ID).Count;
				else
					curTotalCount += sMydata.data[sMydata.BuildPhase].item[i].Item_Count;
			}
			
			// The price falls by the share collected: CollectCompletePrice 100 with 6 of 10 items
			// gives 100 - (int)(100 × 0.6) = 40.
			int CashPrice = sMydata.data[sMydata.BuildPhase].CollectCompletePrice - (int)(sMydata.data[sMydata.BuildPhase].CollectCompletePrice * ((float)curTotalCount / (float)fullCount)); 
			CashCount.text = "x"+CashPrice.ToString("N0");
			InfoText.text = "아이템 수집을 즉시 완료 하시겠습니까?";
		}
		if (sMydata.Build == 1) { // 건설완료시
			// The build price is counted in thousands: BuildPrice 50000 and BuildAccrueSum 12500
			// give 50 - floor(12.5) = 38.
			int CashPrice = sMydata.data[sMydata.BuildPhase].BuildPrice /1000 - (int)Mathf.Floor(sMydata.BuildAccrueSum/1000f); 
			CashCount.text = "x"+CashPrice.ToString("N0");
			InfoText.text = "건설을 즉시 완료 하시겠습니까?";
		}

		UIEventListener.Get(CancelBtn).onClick = CancelClick;
		UIEventListener.Get(OkBtn).onClick = OkClick;
		UIEventListener.Get(BackBtn).onClick = BackClick;
	}
	
	// 즉시확인창 취소버튼 클릭시
	void CancelClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		PopupControl.Instance.PopupDestroy();
	}

	// 즉시확인창 확인버튼 클릭시 
	void OkClick(GameObject obj) {
		PopupControl.Instance.PopupDestroy();
		if (sMydata.Build == 0) { // 수집완료시
			// Build is checked again on OK rather than cached, so the action follows the sMydata
			// read in SetInfo.
			MySpaceManagerSc.Instance.OpenImmediateCommit();
		}
		if (sMydata.Build == 1) { // 건설완료시
			MySpaceManagerSc.Instance.BuildImmediateCommit();
		}
	}
	
	// 즉시확인창 닫기버튼 클릭시
	void BackClick(GameObject obj) {
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		PopupControl.Instance.PopupDestroy();
	}
}
