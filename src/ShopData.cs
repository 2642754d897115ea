/*
 * Serializable shop entry holding ID, type, buy state, name, cost, GetGoods and percent, a bonus
 * item name and ID stored as strings, and an image.
 */
using UnityEngine;

[System.Serializable]
public class ShopData {
	public int 		ID;
	public int 		Type;		
	public int 		BuyState;

	public string	Name = string.Empty;

	public int		Cost;
	
	public int		GetGoods;
	public int		Percent;

	public string	BonusItemName = string.Empty;
	public string	BonusItemID = string.Empty;

	public string	Image= string.Empty;

	public ShopData()
	{
		ID 			= 0;
		Type 		= 0;
		BuyState 	= 0;
		Name 		= string.Empty;
		Cost 		= 0;
		GetGoods 	= 0;
		Percent 	= 0;
		BonusItemName = string.Empty;
		BonusItemID = string.Empty;
		Image 		= string.Empty;
	}

	/// <summary>
	/// Copies all ten fields; DriveData.SetData uses this for each entry of
	/// UserData.BuyPackageList.
	/// </summary>
	public ShopData(ShopData data_)
	{
		ID 			= data_.ID;
		Type 		= data_.Type;
		BuyState = data_.BuyState;
		Name 		= data_.Name;
		Cost 		= data_.Cost;
		GetGoods 	= data_.GetGoods;
		Percent 	= data_.Percent;
		BonusItemName = data_.BonusItemName;
		BonusItemID = data_.BonusItemID;
		Image 		= data_.Image;
	}
}
