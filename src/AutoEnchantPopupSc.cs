/*
 * Hand upgrade popup. It shows the current AutoLevel and its upgrade cost from
 * DataManager.AutoInfo(3, level). OK pays that cost in coins, raises the level and saves. It then
 * refreshes the scene's hand label, hand, coin display, side-bar lock and hand-level leaderboard.
 * Without enough coins, it closes itself and opens the exception popup in BOX state.
 */
using UnityEngine;

public class AutoEnchantPopupSc : MonoBehaviour {

	public GameObject OKBtn;
	public GameObject CancelBtn;
	public UILabel LevelLabel;
	public UILabel CostLabel;

	void OnEnable()
	{
		SetPopupUI();
		UIEventListener.Get(OKBtn).onClick = OkClick;
		UIEventListener.Get(CancelBtn).onClick = CancelClick;
	}

	// 현재 손 레벨과 강화 비용
	private void SetPopupUI()
	{
		LevelLabel.text = "Lv." + UserData.AutoLevel;
		CostLabel.text = ((int)DataManager.AutoInfo(3, UserData.AutoLevel)).ToString("N0");
	}

	private void OkClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BUY);

		int cost = (int)DataManager.AutoInfo(3, UserData.AutoLevel);
		// The test is strictly greater, so a cost equal to the coins is allowed: cost 500 with 500
		// coins leaves 0.
		if (cost > UserData.Coin)
		{
			// 코인 부족 문구 (JobSc처럼 BOX)
			GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
			PopupControl.Instance.PopupDestroy();
			PopupControl.Instance.ExceptionPopup();
			return;
		}

		UserData.Coin -= cost;
		UserData.AutoLevel++;
		DataManager.SaveAutoLevelData(string.Empty);
		DataManager.SaveOwnBoxCount(string.Empty);

		GameSceneScript.Instance.HandUpgradeLv.text = "Lv." + UserData.AutoLevel;
		GameSceneScript.Instance.SendMessage("SetHand");
		GameSceneScript.Instance.EquipCoin();
		SideBarSc.Instance.MySpeaceLockSetActive();
		GPSManager.Instance.SetLeaderBoard(GPSManager.BOARDTYPE.MYHAND_LEVEL);

		// The popup stays open and now shows the next level and its cost, so the user can upgrade
		// again.
		SetPopupUI();
	}

	private void CancelClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
}
