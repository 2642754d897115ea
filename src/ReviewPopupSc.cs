/*
 * Asks the player for a store review. After a two-second delay its buttons become live. OK opens
 * the store page, grants 10 Jewel, saves, and swaps to the default pop-up.
 */
using UnityEngine;

public class ReviewPopupSc : MonoBehaviour {
    
    public UIButtonMessage OKBtn;
    public UIButtonMessage CancelBtn;

	// Use this for initialization
	void Start () 
    { 
        UserData.isReview = true;
        // Until SetButton runs, the buttons send no message and their ButtonBlock children are not
        // yet hidden.
        Invoke("SetButton", 2f);
	}
    
    void SetButton()
    {
        OKBtn.target = this.gameObject;
        OKBtn.functionName = "OKBtnClicked";

        CancelBtn.target = this.gameObject;
        CancelBtn.functionName = "CancelBtnClicked";

        OKBtn.transform.FindChild("ButtonBlock").gameObject.SetActive(false);
        CancelBtn.transform.FindChild("ButtonBlock").gameObject.SetActive(false);
    }

    public void OKBtnClicked()
    {
        // Disabling the collider keeps a second tap from granting the reward again.
        OKBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
        UserData.isReview = true;

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Company.parcelservice2");
        UserData.Jewel += 10;
        GameSceneScript.Instance.EquipCoin();
        DataManager.SaveReview("");
         
        // Closing first clears POPUP_OBJ, so DefaultPopup then takes the plain create path.
        PopupControl.Instance.PopupDestroy();
        PopupControl.Instance.DefaultPopup();
    }

    public void CancelBtnClicked()
    {
        PopupControl.Instance.PopupDestroy(); 
    }
 }
