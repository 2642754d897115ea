/*
 * Confirms hiring the part-timer in JobSc.Instance.SaveJobData or opening its bank account, chosen
 * by JobSc.Instance.JobBuyType. Start fills the image, name, price and the coin or jewel icon, and
 * points OK at the handler for that mode. Each handler checks the chosen currency, deducts the
 * price, sets Employ or BankOpen, tells JobSc, refreshes the shown coins and closes. A shortfall
 * opens the exception popup instead.
 */
using UnityEngine;

public class JobBuyPopupSc : MonoBehaviour {

	public UISprite CharImage;
	public UISprite CharBankIcon;
	public UILabel CharName;
	public UILabel BuyGoods;
	public UILabel InfoText;
	public UILabel InfoText2;
	public GameObject OkBtn,CancelBtn;
	/// <summary>
	/// Currency icons: index 0 is shown for type 1 (coin), index 1 for type 2 (jewel).
	/// </summary>
	public GameObject[] Goods = new GameObject[2];

	// Use this for initialization
	void Start () {
		SetInfo();
	}

	void SetInfo() {
		// The sprite name is the job image with a _0 suffix.
		CharImage.spriteName = JobSc.Instance.SaveJobData.Image+"_0";
		CharName.text = JobSc.Instance.SaveJobData.NickName;

		if (JobSc.Instance.JobBuyType == JobSc.JOB_BUY_TYPE.CHARACTER) {
			BuyGoods.text = JobSc.Instance.SaveJobData.BuySum.ToString("N0");
			InfoText.text = "알바생을 고용 하시겠습니까?";
			InfoText2.gameObject.SetActive(false);
			CharBankIcon.gameObject.SetActive(false);
			if (JobSc.Instance.SaveJobData.BuyType == 1) {
				Goods[0].SetActive(true);
				Goods[1].SetActive(false);
			} else if (JobSc.Instance.SaveJobData.BuyType == 2) {
				Goods[0].SetActive(false);
				Goods[1].SetActive(true);
			}

			UIEventListener.Get(OkBtn).onClick = OkBtnClick;
		} else if (JobSc.Instance.JobBuyType == JobSc.JOB_BUY_TYPE.BANK) {
			BuyGoods.text = JobSc.Instance.SaveJobData.BankBuySum.ToString("N0");
			InfoText.text = "자동이체 통장을 개설해주시겠습니까?";
			InfoText2.gameObject.SetActive(false);
			CharBankIcon.gameObject.SetActive(true);
			if (JobSc.Instance.SaveJobData.BankBuyType == 1) {
				Goods[0].SetActive(true);
				Goods[1].SetActive(false);
			} else if (JobSc.Instance.SaveJobData.BankBuyType == 2) {
				Goods[0].SetActive(false);
				Goods[1].SetActive(true);
			}

			UIEventListener.Get(OkBtn).onClick = BankOkBtnClick;
		}
		UIEventListener.Get(CancelBtn).onClick = CancelBtnClick;
	}

	void OkBtnClick(GameObject obj) {
		bool ok = true;

		if (JobSc.Instance.SaveJobData.BuyType == 1) {
			// A balance equal to BuySum passes, so the balance can reach exactly zero.
			if (UserData.Coin < JobSc.Instance.SaveJobData.BuySum) {
				ok = false;
				GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
				PopupControl.Instance.PopupDestroy();
				PopupControl.Instance.ExceptionPopup();
			}
			else
				UserData.Coin-=JobSc.Instance.SaveJobData.BuySum;
		} else if (JobSc.Instance.SaveJobData.BuyType == 2) {
			if (UserData.Jewel < JobSc.Instance.SaveJobData.BuySum) {
				ok = false;
				GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
				PopupControl.Instance.PopupDestroy();
				PopupControl.Instance.ExceptionPopup();
			}
			else 
				UserData.Jewel-=JobSc.Instance.SaveJobData.BuySum;
		}

		if (ok) {
			// Employ is set before GetJobEmploy and EquipCoin run.
			JobSc.Instance.SaveJobData.Employ = true;
			JobSc.Instance.GetJobEmploy();
			GameSceneScript.Instance.EquipCoin();
			PopupControl.Instance.PopupDestroy();
		}
	}

	void BankOkBtnClick(GameObject obj) {
		bool ok = true;
		// Same flow with BankBuyType and BankBuySum, except that on a shortfall this popup stays
		// open while the exception popup opens.
		if (JobSc.Instance.SaveJobData.BankBuyType == 1) {
			if (UserData.Coin < JobSc.Instance.SaveJobData.BankBuySum) {
				ok = false;
				GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
				PopupControl.Instance.ExceptionPopup();
			}
			else 
				UserData.Coin-=JobSc.Instance.SaveJobData.BankBuySum;
		} else if (JobSc.Instance.SaveJobData.BankBuyType == 2) {
			if (UserData.Jewel < JobSc.Instance.SaveJobData.BankBuySum) {
				ok = false;
				GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
				PopupControl.Instance.ExceptionPopup();
			}
			else
				UserData.Jewel-=JobSc.Instance.SaveJobData.BankBuySum;
		}
		
		if (ok) {
			JobSc.Instance.SaveJobData.BankOpen = true;
			JobSc.Instance.JobBankSprite();
			GameSceneScript.Instance.EquipCoin();
			PopupControl.Instance.PopupDestroy();
		}
	}

	void CancelBtnClick(GameObject obj) {
		PopupControl.Instance.PopupDestroy();
	}

}
