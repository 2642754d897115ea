/*
 * Drives one row of the mission list: it shows a daily or feat mission's description, progress and
 * reward, and lets the player claim that reward. OneDaySetInfo and FeatSetInfo re-evaluate the
 * mission through MissionManager and keep the resulting reward entry in a field. They then pick
 * one of three reward buttons by the entry's Type and style it through SetBtnUI. BtnClick later
 * uses that stored entry to mark the reward claimed, add coins or jewels to UserData and play
 * MissionSc's pop-up. It then redraws either the whole daily list or this feat row.
 */
using UnityEngine;

public class MissionPrefabSc : MonoBehaviour {

	public enum MissionType
	{
		ONE_DAY,
		FEAT,
	}
	/// <summary>
	/// Set by whichever SetInfo ran last; BtnClick reads it to choose how to redraw.
	/// </summary>
	public MissionType mType;

	public UILabel label;
	public GameObject Type1Btn;
	public GameObject Type2Btn;
	public GameObject Type3Btn;
	public GameObject Complete;
	public Transform Type1Btnicon;
	public Transform Type2Btnicon;
	public UILabel Type1BtnLabel;
	public UILabel Type2BtnLabel;

	MissionData.ONE_DAY_MISSION OneDayMission;
	MissionData.FEAT_MISSION FeatMission;
	/// <summary>
	/// The reward entry shown by this row, shared with UserData, so setting GetItem on it changes
	/// the saved state.
	/// </summary>
	MissionData.INDEMNIFY indemnify;

	void Start () 
	{
	
	}
	

	void Update () 
	{

	}



	/// <summary>
	/// Uses the mission ID minus 110000 as its daily index, so ID 110003 gives index 3. It passes
	/// isCount false, so drawing a row never adds progress.
	/// </summary>
	public void OneDaySetInfo(MissionData.ONE_DAY_MISSION data)
	{
		mType = MissionType.ONE_DAY;
		data = MissionManager.OneDayMissionCheck(data.ID - 110000,false);
		OneDayMission = data;
		indemnify = data.Indemnify[0];
		// Claimed missions are drawn in grey; otherwise the count is tinted yellow with NGUI
		// colour tags. N0 adds group separators, so 12345/20000 shows as 12,345/20,000.
		if (indemnify.Clear && indemnify.GetItem)
		{
			label.text = "[9E9E9E]" + data.Explain + " (" + indemnify.AccrueCount.ToString("N0") + "/" + indemnify.ClearCount.ToString("N0") + ")";
		}
		else
		{
			label.text = data.Explain + " [FFC800](" + indemnify.AccrueCount.ToString("N0") + "/" + indemnify.ClearCount.ToString("N0") + ")";
		}
		if (indemnify.Type == 1)
		{
			Type1Btn.SetActive(true);
			Type2Btn.SetActive(false);
			Type3Btn.SetActive(false);
			Type1BtnLabel.text = "x" + indemnify.GetNum.ToString("N0");
			// Moves the reward icon left by a width estimated from the label in integer maths.
			// Example: fontSize 20 and text "x1,000" (6 chars) give -(10*6/2)-2 = -32.
			Type1Btnicon.localPosition = new Vector3(-(Type1BtnLabel.fontSize/2*Type1BtnLabel.text.Length/2)-2, 21, 0);
			SetBtnUI(Type1Btn, Type1Btnicon, Type1BtnLabel, indemnify);
		}
		else if (indemnify.Type == 2)
		{
			
			Type1Btn.SetActive(false);
			Type2Btn.SetActive(true);
			Type3Btn.SetActive(false);
			Type2BtnLabel.text = "x" + indemnify.GetNum.ToString("N0");
			Type2Btnicon.localPosition = new Vector3(-(Type2BtnLabel.fontSize/2*Type2BtnLabel.text.Length/2)-2, 20, 0);
			SetBtnUI(Type2Btn, Type2Btnicon, Type2BtnLabel, indemnify);
		}
		else if (indemnify.Type == 3)
		{

			Type1Btn.SetActive(false);
			Type2Btn.SetActive(false);
			Type3Btn.SetActive(true);
			// Type 3 shows no count, so SetBtnUI gets no icon or label.
			SetBtnUI(Type3Btn, null, null, indemnify);
		}

		// All three buttons follow the same rule: they are clickable only when cleared and not yet
		// claimed. Each call sets the handler on every button, so a row whose reward type changes
		// keeps no earlier handler.
		if (indemnify.Clear && indemnify.GetItem == false)
		{
			UIEventListener.Get(Type1Btn).onClick = BtnClick;
		}
		else
		{
			UIEventListener.Get(Type1Btn).onClick = null;
		}

		if (indemnify.Clear && indemnify.GetItem == false)
		{
			UIEventListener.Get(Type2Btn).onClick = BtnClick;
		}
		else
		{
			UIEventListener.Get(Type2Btn).onClick = null;
		}

		if (indemnify.Clear && indemnify.GetItem == false)
		{
			UIEventListener.Get(Type3Btn).onClick = BtnClick;
		}
		else
		{
			UIEventListener.Get(Type3Btn).onClick = null;
		}
	}

	/// <summary>
	/// The entry comes from FeatMissionCheck, which returns the first unclaimed tier. After a
	/// claim, this row therefore moves on to the next tier.
	/// </summary>
	public void FeatSetInfo(MissionData.FEAT_MISSION data)
	{
		mType = MissionType.FEAT;
		indemnify = MissionManager.FeatMissionCheck(data.ID, data.DataID, data.Type);
		FeatMission = data;
		if (indemnify.Clear && indemnify.GetItem)
		{
			label.text = "[9E9E9E]" + data.Explain + " (" + indemnify.AccrueCount.ToString("N0") + "/" + indemnify.ClearCount.ToString("N0") + ")";
		}
		else
		{
			label.text = data.Explain + " [FFC800](" + indemnify.AccrueCount.ToString("N0") + "/" + indemnify.ClearCount.ToString("N0") + ")";
		}
		if (indemnify.Type == 1)
		{
			Type1Btn.SetActive(true);
			Type2Btn.SetActive(false);
			Type3Btn.SetActive(false);
			Type1BtnLabel.text = "x" + indemnify.GetNum.ToString("N0");
			Type1Btnicon.localPosition = new Vector3(-(Type1BtnLabel.fontSize/2*Type1BtnLabel.text.Length/2)-2, 21, 0);
			SetBtnUI(Type1Btn, Type1Btnicon, Type1BtnLabel, indemnify);
		}
		else if (indemnify.Type == 2)
		{
			Type1Btn.SetActive(false);
			Type2Btn.SetActive(true);
			Type3Btn.SetActive(false);
			Type2BtnLabel.text = "x" + indemnify.GetNum.ToString("N0");
			Type2Btnicon.localPosition = new Vector3(-(Type2BtnLabel.fontSize/2*Type2BtnLabel.text.Length/2)-2, 20, 0);
			SetBtnUI(Type2Btn, Type2Btnicon, Type2BtnLabel, indemnify);
		}
		else if (indemnify.Type == 3)
		{
			Type1Btn.SetActive(false);
			Type2Btn.SetActive(false);
			Type3Btn.SetActive(true);
			SetBtnUI(Type3Btn, null, null, indemnify);
		}

		if (indemnify.Clear && indemnify.GetItem == false)
		{
			UIEventListener.Get(Type1Btn).onClick = BtnClick;
		}
		else
		{
			UIEventListener.Get(Type1Btn).onClick = null;
		}

		if (indemnify.Clear && indemnify.GetItem == false)
		{
			UIEventListener.Get(Type2Btn).onClick = BtnClick;
		}
		else
		{
			UIEventListener.Get(Type2Btn).onClick = null;
		}

		if (indemnify.Clear && indemnify.GetItem == false)
		{
			UIEventListener.Get(Type3Btn).onClick = BtnClick;
		}
		else
		{
			UIEventListener.Get(Type3Btn).onClick = null;
		}
	}

	/// <summary>
	/// Three states follow from Clear and GetItem. Cleared but unclaimed uses sprite common_02 with
	/// OnLabel shown. Cleared and claimed hides the button and shows Complete. Anything else uses
	/// common_03 with OffLabel shown. The button must have a BtnBG child with a UISprite; OnLabel
	/// and OffLabel may be absent.
	/// </summary>
	void SetBtnUI(GameObject btn, Transform icon,UILabel countLabel, MissionData.INDEMNIFY indemnify)
	{
		UISprite back = btn.transform.FindChild("BtnBG").GetComponent<UISprite>();
		Transform LabelOn = btn.transform.FindChild("OnLabel");
		Transform LabelOff = btn.transform.FindChild("OffLabel");

		if (indemnify.Clear && indemnify.GetItem == false)
		{
			back.spriteName = "common_02";
			if (LabelOn != null)
			{
				LabelOn.gameObject.SetActive(true);
			}
			if (LabelOff != null)
			{
				LabelOff.gameObject.SetActive(false);
			}
			if (LabelOff != null)
			{
				LabelOff.GetComponent<UILabel>().text = "보상";
			}

			if (icon != null)
			{
				icon.gameObject.SetActive(true);
			}
			if (countLabel != null)
			{
				countLabel.gameObject.SetActive(true);
			}
			Complete.SetActive(false);
		}
		else if (indemnify.Clear && indemnify.GetItem)
		{
			// The SetInfo methods activate the chosen button before calling here, so a later
			// unclaimed tier brings the button back.
			btn.SetActive(false);
			Complete.SetActive(true);
		}
		else
		{
			back.spriteName = "common_03";
			if (LabelOn != null)
			{
				LabelOn.gameObject.SetActive(false);
			}
			if (LabelOff != null)
			{
				LabelOff.gameObject.SetActive(true);
			}
			if (LabelOff != null)
			{
				LabelOff.GetComponent<UILabel>().text = "보상";
			}

            if (icon != null)
            {
                icon.gameObject.SetActive(true);
            }
            if (countLabel != null)
            {
                countLabel.gameObject.SetActive(true);
            }
            Complete.SetActive(false);
		}
	}


	/// <summary>
	/// GetItem is set first so the redraw below already sees the reward as claimed. Type 1 adds
	/// GetNum to both Coin and CumulativeCoin, the value that feat type 10 measures. Type 2 adds to
	/// Jewel only, and type 3 grants nothing here.
	/// </summary>
	void BtnClick(GameObject obj)
	{
        indemnify.GetItem = true;

		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		if (indemnify.Type == 1)
		{
			StartCoroutine(MissionSc.Instance.GetBoxAniPlay(obj.transform, 1, indemnify.GetNum));
			UserData.Coin = UserData.Coin + indemnify.GetNum;
			UserData.CumulativeCoin = UserData.CumulativeCoin + indemnify.GetNum;
			GameSceneScript.Instance.EquipCoin();
		}
		else if (indemnify.Type == 2)
		{
			StartCoroutine(MissionSc.Instance.GetBoxAniPlay(obj.transform, 2, indemnify.GetNum));
			UserData.Jewel = UserData.Jewel + indemnify.GetNum;
			GameSceneScript.Instance.EquipCoin();
		}
		else if (indemnify.Type == 3)
		{

		}

		// A daily claim can change the count held by daily mission 7, so every daily row is
		// redrawn. A feat claim only affects this row, which is redrawn to show its next tier.
		if (mType == MissionType.ONE_DAY)
		{
			MissionSc.Instance.OneDayMissionBtnClick();
		}
        else
        {
            FeatSetInfo(FeatMission);
        }
    }
}
