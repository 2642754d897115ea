/*
 * Shows a collection reward and claims it. Start uses UIButtonMessage method names to point the
 * exit and cancel buttons at PopupControl's PopupDestroy and the OK button at GetIndemnity, so
 * those names must not change. SetCollectionPopup must run before OK is pressed, because
 * GetIndemnity passes the stored CollectionData on.
 */
using UnityEngine;

public class CollectionPopupSc : MonoBehaviour {
	private static CollectionPopupSc _Instance;
	public static CollectionPopupSc Instance
    {
        get
        {
            if (!_Instance)
            {
				_Instance = FindObjectOfType(typeof(CollectionPopupSc)) as CollectionPopupSc;
            }
            return _Instance;
        }
    }

	public GameObject Type1OBJ;
	public GameObject Type2OBJ;
	public GameObject Type3OBJ;
	
	private CollectionData collectionData;
	
	public UIButtonMessage ExitBtn;
	public UIButtonMessage CancelBtn;
	public UIButtonMessage OKBtn;
	// Use this for initialization
	void Start () {
		ExitBtn.target = PopupControl.Instance.gameObject;
		ExitBtn.functionName = "PopupDestroy";
		
		CancelBtn.target = PopupControl.Instance.gameObject;
		CancelBtn.functionName = "PopupDestroy";
		
		OKBtn.target = gameObject;
		OKBtn.functionName = "GetIndemnity";
	}

	public void SetCollectionPopup(CollectionData _collectionData)
	{
		collectionData = _collectionData;

		// Only the layout for the reward type stays active. Type 1 shows the item's image and
		// name; types 2 and 3 show the reward as a count such as "x5". Any other value hides
		// nothing.
		if(collectionData.RewardType == 1)
		{
			Type2OBJ.SetActive(false);
			Type3OBJ.SetActive(false);
			
			Type1OBJ.transform.FindChild("ItemImage").GetComponent<UISprite>().spriteName = DataReader.Instance.GetItemData(collectionData.Reward).Image;
			Type1OBJ.transform.FindChild("InfoText").GetComponent<UILabel>().text = DataReader.Instance.GetItemData(collectionData.Reward).Name + UIString.StringData(100);
		}
		else if(collectionData.RewardType == 2)
		{
			Type1OBJ.SetActive(false);
			Type3OBJ.SetActive(false);

			Type2OBJ.transform.FindChild("BoxCount").GetComponent<UILabel>().text = "x" + collectionData.Reward;
		}
		else if(collectionData.RewardType == 3)
		{
			Type1OBJ.SetActive(false);
			Type2OBJ.SetActive(false);

			Type3OBJ.transform.FindChild("BoxCount").GetComponent<UILabel>().text = "x" + collectionData.Reward;
		}
	}


	public void GetIndemnity()
	{
		// Mission 4 progress is recorded before CollectionSc.GetIndemnity receives the stored
		// data.
		SoundManager.EffectPlaySound(OKBtn.gameObject, SoundManager.SoundType.BTN_BASE);
		//Missoin Check
		MissionManager.OneDayMissionCheck(4, true);
		CollectionSc.Instance.GetIndemnity(collectionData);
	}
}
