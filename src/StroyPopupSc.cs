/*
 * On enable it sets the story label and binds the close button by assignment, so repeated enables
 * keep one handler; closing saves Story as "1", then shows the attendance popup or destroys this
 * one.
 */
using UnityEngine;

public class StroyPopupSc : MonoBehaviour {

	public GameObject CloseBtn;
	public UILabel StoryText;

	void OnEnable()
	{
		StoryText.text = "어느 날 집 앞에 주인 모를 택배 상자가 잔뜩 쌓이기 시작했다...";
		UIEventListener.Get(CloseBtn).onClick = CloseClick;
	}

	// 스토리 확인 저장 후 출석체크
	private void CloseClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

		UserData.Story = "1";
		DataManager.SaveStory(string.Empty);

		if (DataManager.AttendanceCheckSave()) {
			PopupControl.Instance.AttendancePopup();
			AttendancePopup.Instance.SetInfo(1);
		} else {
			PopupControl.Instance.PopupDestroy();
		}
	}
}
