/*
 * Shows seven tutorial pages stepped by two arrows. On close it either opens the advertising
 * pop-up or simply closes.
 */
using UnityEngine;
using System;

public class TutorialPopupSc : MonoBehaviour {

	public GameObject BackBtn;
	public GameObject ArrowL;
	public GameObject ArrowR;
	public UISprite tSp;
	public UILabel PageLabel;
	public UIAtlas[] PageAtlas = new UIAtlas[4];
	public string[] PageStr = new string[7]{"tutorial_01","tutorial_02","tutorial_03","tutorial_04","tutorial_05","tutorial_06","tutorial_07"};
	public int PageNam = 1;

	void Start ()
	{
		UserData.Tutorial = "1";

		SetPageLabel();

		UIEventListener.Get(BackBtn).onClick = BackBtnClick;
		UIEventListener.Get(ArrowL).onClick = ArrowLClick;
		UIEventListener.Get(ArrowR).onClick = ArrowRClick;
	}

	void BackBtnClick(GameObject obj)
	{
		// Builds today's date as the year followed by a two-digit month and a two-digit day, so
		// the whole thing parses as one int.
		string Date = DateTime.Now.Year + System.String.Format("{0:00}", DateTime.Now.Month) + System.String.Format("{0:00}", DateTime.Now.Day);
		if(string.IsNullOrEmpty(UserData.Advertising))
		{
			PopupControl.Instance.AdvertisingPopup();
		}
		else
		{
			int SetDate = int.Parse(UserData.Advertising);
			int NowDate = int.Parse(Date);
			// The advertising pop-up opens when nothing is stored, or when the stored value plus 7
			// is below today's number. Otherwise the tutorial just closes.
			if((SetDate + 7) < NowDate)
			{
				PopupControl.Instance.AdvertisingPopup();
			}
			else
			{
				PopupControl.Instance.PopupDestroy();
			}
		}
	}

	void ArrowLClick(GameObject obj)
	{
		PageNam--;
		// Pages are clamped to the range 1 to 7, and SetPageAtlas indexes both arrays by PageNam -
		// 1.
		if(PageNam <= 1)
		{
			PageNam = 1;
		}
		SetPageLabel();
		SetPageAtlas();
	}

	void ArrowRClick(GameObject obj)
	{
		PageNam++;
		if(PageNam >= 7)
		{
			PageNam = 7;
		}
		SetPageLabel();
		SetPageAtlas();
	}

	void SetPageAtlas()
	{
		tSp.atlas = PageAtlas[PageNam-1];
		tSp.spriteName = PageStr[PageNam-1];
	}

	void SetPageLabel()
	{
		PageLabel.text = PageNam + "/7";
	}
}
