/*
 * Notice popup: enabling it sets its title and wires two buttons. The week button stores today's
 * date in UserData.Advertising, saves it and closes the popup. The close button only closes it.
 * Both buttons play the base click sound.
 */
using UnityEngine;
using System;

public class AdvertisingPopupSc : MonoBehaviour {

	public GameObject WeekBtn;		// 7일간 보지 않기
	public GameObject CloseBtn;
	public UILabel InfoText;

	void OnEnable()
	{
		InfoText.text = "공지사항";
		UIEventListener.Get(WeekBtn).onClick = WeekClick;
		UIEventListener.Get(CloseBtn).onClick = CloseClick;
	}

	// 오늘 날짜(yyyyMMdd) 저장
	private void WeekClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

		// Month and day are zero-padded to two digits, so month 3 becomes "03" and the string
		// keeps the year, month, day layout.
		UserData.Advertising = DateTime.Now.Year + String.Format("{0:00}", DateTime.Now.Month) + String.Format("{0:00}", DateTime.Now.Day);
		DataManager.SaveAdvertising(string.Empty);

		PopupControl.Instance.PopupDestroy();
	}

	private void CloseClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
}
