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
		// Builds today's date as the year followed by a two-digit month and a two-digit day, the
		// form the stored date has.
		string Date = DateTime.Now.Year + System.String.Format("{0:00}", DateTime.Now.Month) + System.String.Format("{0:00}", DateTime.Now.Day);
		if(string.IsNullOrEmpty(UserData.Advertising))
		{
			PopupControl.Instance.AdvertisingPopup();
		}
		else
		{
			DateTime SetDate = DateTime.ParseExact(UserData.Advertising, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
			DateTime NowDate = DateTime.ParseExact(Date, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
			// The advertising pop-up opens when nothing is stored, or when more than 7 days have
			// passed since the stored date. Otherwise the tutorial just closes.
			if(SetDate.AddDays(7) < NowDate)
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
