/*
 * Confirms quitting. The text is set on enable, OK calls Application.Quit, and cancel closes the
 * popup through PopupControl.
 */
using UnityEngine;

public class ExitPopup : MonoBehaviour {

	private static ExitPopup _Instance;
	public static ExitPopup Instance
    {
        get
        {
            if (!_Instance)
            {
                _Instance = FindObjectOfType(typeof(ExitPopup)) as ExitPopup;
            }
            return _Instance;
        }
    }
	
	public GameObject OKBtn;
	public GameObject CancelBtn;
	public UILabel InfoText;

	void OnEnable()
	{
		SetPopupUI();
		UIEventListener.Get(OKBtn).onClick = OkClick;
		UIEventListener.Get(CancelBtn).onClick = CancelClick;
	}

	private void SetPopupUI()
	{
		InfoText.text = UIString.StringData(106); 
	}

	private void OkClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		// Application.Quit has no effect in the Unity editor, so OK appears to do nothing there.
		Application.Quit();
	}
	
	private void CancelClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
}
