/*
 * Popup asking whether to return the extra equipped box. OK re-equips box 1000 through
 * GameSceneScript.EquipBox and closes; Cancel only closes. Both play the base click sound.
 */
using UnityEngine;

public class BoxRemandPopupSc : MonoBehaviour {

	public GameObject OKBtn;
	public GameObject CancelBtn;
	public UILabel InfoText;

	void OnEnable()
	{
		InfoText.text = "추가 장착한 상자를 반납하시겠습니까?";
		UIEventListener.Get(OKBtn).onClick = OkClick;
		UIEventListener.Get(CancelBtn).onClick = CancelClick;
	}

	// 기본 상자(1000)로 되돌리기
	private void OkClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		GameSceneScript.Instance.EquipBox(1000);
		PopupControl.Instance.PopupDestroy();
	}

	private void CancelClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
}
