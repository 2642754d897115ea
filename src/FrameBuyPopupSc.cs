/*
 * Confirms buying a room frame. SetFrameBuyPopup stores the RoomDataList index and shows the cost
 * with a cash or jewel icon chosen by GoodsType. Start wires the buttons by method name through
 * UIButtonMessage. BuyBtnClicked compares and deducts UserData.Jewel for GoodsType 1 and
 * UserData.Coin otherwise, passes the index to
 * MySpaceSc.BuyFrame and refreshes the side bar.
 */
using UnityEngine;

public class FrameBuyPopupSc : MonoBehaviour {
	private static FrameBuyPopupSc _Instance;
	public static FrameBuyPopupSc Instance
    {
        get
        {
            if (!_Instance)
            {
				_Instance = FindObjectOfType(typeof(FrameBuyPopupSc)) as FrameBuyPopupSc;
            }
            return _Instance;
        }
    }

	public UIButtonMessage BuyBtn;
	public UIButtonMessage CancelBtn;
	public UIButtonMessage xBtn;

	public UILabel CostValue;
	public int RoomIndex;

	// Use this for initialization
	void Start () {
		BuyBtn.target = gameObject;
		BuyBtn.functionName = "BuyBtnClicked";
		
		CancelBtn.target = PopupControl.Instance.gameObject;
		CancelBtn.functionName = "PopupDestroy";

		xBtn.target = PopupControl.Instance.gameObject;
		xBtn.functionName = "PopupDestroy";
	}
	
	public GameObject Cash;
	public GameObject Jewel;

	/// <summary>
	/// Must be called before the buy button is pressed, because BuyBtnClicked reads RoomIndex. A
	/// GoodsType other than 0 or 1 leaves both icons unchanged.
	/// </summary>
	public void SetFrameBuyPopup(int _arrayNum)
	{
		RoomIndex = _arrayNum;

		CostValue.text = DataReader.Instance.RoomDataList[_arrayNum].Cost.ToString("N0");

		if(DataReader.Instance.RoomDataList[_arrayNum].GoodsType == 0){
			Cash.SetActive(true);
			Jewel.SetActive(false);
		}
		else if(DataReader.Instance.RoomDataList[_arrayNum].GoodsType == 1){
			Cash.SetActive(false);
			Jewel.SetActive(true);
		}


	}

	public void BuyBtnClicked()
	{
		//고정 데이터
		SoundManager.EffectPlaySound(BuyBtn.gameObject, SoundManager.SoundType.BTN_BUY);

		// An exact balance is enough. On a shortfall this popup closes before the exception popup
		// opens.
		if((DataReader.Instance.RoomDataList[RoomIndex].GoodsType == 1 ? UserData.Jewel : UserData.Coin) >= DataReader.Instance.RoomDataList[RoomIndex].Cost)
		{
			if(DataReader.Instance.RoomDataList[RoomIndex].GoodsType == 1)
				UserData.Jewel -= DataReader.Instance.RoomDataList[RoomIndex].Cost;
			else
				UserData.Coin -= DataReader.Instance.RoomDataList[RoomIndex].Cost;
			
			MySpaceSc.Instance.BuyFrame(RoomIndex);
			
			SideBarSc.Instance.SetCoinBar();
			PopupControl.Instance.PopupDestroy();
		}
		else
		{
			PopupControl.Instance.PopupDestroy();
			PopupControl.Instance.ExceptionPopup();
		}
	}
}
