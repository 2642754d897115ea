/*
 * Tells the player a purchase could not be made. Each time the popup is enabled, it picks the
 * message from the current scene and GameSceneScript.CoinTapState, which the buying code sets just
 * before opening it. Both buttons only close it.
 */
using UnityEngine;

public class ExceptionPopup : MonoBehaviour {
	private static ExceptionPopup _Instance;
	public static ExceptionPopup Instance
    {
        get
        {
            if (!_Instance)
            {
                _Instance = FindObjectOfType(typeof(ExceptionPopup)) as ExceptionPopup;
            }
            return _Instance;
        }
    }
	
	public GameObject OKBtn;
	public GameObject BackBtn;
	public UILabel InfoText;
	
	void OnEnable()
	{
		SetPopupUI();
		UIEventListener.Get(OKBtn).onClick = OkClick;
		UIEventListener.Get(BackBtn).onClick = BackClick;
	}
	
	public void SetPopupUI()
	{
		// In the Shop scene only the coin tab (BOX) sets a message, so any other tab keeps the text
		// InfoText already had. In other scenes, A_Heart gets one message and every other tab gets
		// another.
		if(GameManager.mainScene == MainScene.Shop)
		{
			if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.BOX)
			{
				InfoText.text = UIString.StringData(109);
			}
		}
		else 
		{
			if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.A_Heart)
			{
				InfoText.text = UIString.StringData(109);
			}
			else
			{
				InfoText.text = UIString.StringData(104);
			}
		}

	}
	
	
	void OkClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
	
	void BackClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
}
