/*
 * Shows the bonus-round summary from GameSceneScript and ends the round when OK is pressed.
 */
using UnityEngine;

public class FeverPopup : MonoBehaviour {
	private static FeverPopup _Instance;
	public static FeverPopup Instance
    {
        get
        {
            if (!_Instance)
            {
                _Instance = FindObjectOfType(typeof(FeverPopup)) as FeverPopup;
            }
            return _Instance;
        }
    }

	public GameObject OKBtn;
	public UILabel TouchCount;
	public UILabel ResultCount;
	public UILabel TouchMultiple;

	void OnEnable()
	{
		SetPopupUI();
		UIEventListener.Get(OKBtn).onClick = OkClick;
	}

	private void SetPopupUI()
	{
		TouchCount.text = "터치 : " + GameSceneScript.Instance.IsFever_Count + "회";
		TouchMultiple.text = "배수 : x" + GameManager.FeverBoxValue();

		// The result is touches times FeverBoxValue: 25 touches at x3 show "x 75". The bonus box
		// count follows, tinted with NGUI's [0BC904] color tag.
		ResultCount.text = "x " + (GameSceneScript.Instance.IsFever_Count*GameManager.FeverBoxValue()).ToString("N0") +" [0BC904](+" + GameSceneScript.Instance.IsFerver_Bonus_Box + ")";
	}

	private void OkClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		// FeverEnd runs before the popup is destroyed, so the round ends whenever OK is pressed.
		GameSceneScript.Instance.FeverEnd();
		PopupControl.Instance.PopupDestroy();
	}
}
