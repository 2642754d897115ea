/*
 * Message popup whose OK and X buttons both call PopupControl's PopupDestroy through
 * UIButtonMessage. InfoText is left for the opener to fill.
 */
using UnityEngine;

public class DefaultPopupSc : MonoBehaviour {

	public UILabel InfoText;
	public UIButtonMessage OKBtn;
	public UIButtonMessage XBtn;


	// Use this for initialization
	void Start () {

		OKBtn.target = PopupControl.Instance.gameObject;
		OKBtn.functionName = "PopupDestroy";
		
		XBtn.target = PopupControl.Instance.gameObject;
		XBtn.functionName = "PopupDestroy";
		
		

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
