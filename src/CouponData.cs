/*
 * Holds one coupon row linking a code string to the item type and ID it grants. Rows can be zeroed
 * or copied field by field.
 */
using UnityEngine; 

[System.Serializable]
public class CouponData {

	public int ID;
	public string Code = string.Empty;
	public int GetItemType;
	public int GetItemID;
	
	public CouponData() 
	{
		ID = 0;
		Code = string.Empty; 
		GetItemType = 0;
		GetItemID = 0;
	}
	
	public CouponData(CouponData data_)
	{
		ID = data_.ID;
		// The copy shares this string reference, but C# strings are immutable.
		Code = data_.Code; 
		GetItemType = data_.GetItemType; 
		GetItemID = data_.GetItemID; 
	}
};
