/*
 * Shows the sign-up reward amount; OK opens the attendance popup when
 * DataManager.AttendanceCheckSave returns true and closes otherwise.
 */
using UnityEngine;

public class JoinGetBoxPopupSc : MonoBehaviour {

	private static JoinGetBoxPopupSc _Instance;
	public GameObject OkBtn;
	public UILabel CashLabel;

	public static JoinGetBoxPopupSc Instance {
		get { if ( _Instance == null ) {
				_Instance = FindObjectOfType(typeof(JoinGetBoxPopupSc)) as JoinGetBoxPopupSc;
			}
			return _Instance;
		}
	}

	/// <summary>
	/// The opener must call SetInfo, since only it wires the OK button.
	/// </summary>
	public void SetInfo(int GetBox) {
		CashLabel.text = GetBox.ToString("N0");
		UIEventListener.Get(OkBtn).onClick = OkBtnClick;
	}

	void OkBtnClick(GameObject obj) {
		if (DataManager.AttendanceCheckSave()) {
			PopupControl.Instance.AttendancePopup();
			AttendancePopup.Instance.SetInfo(1);
		} else {
			PopupControl.Instance.PopupDestroy();
		}
	}
}
