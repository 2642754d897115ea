/*
 * Holds one row of box level settings as public fields. The parameterless constructor zeroes every
 * field, and the copy constructor duplicates them one by one.
 */
using UnityEngine; 

public class BoxLevelData {

	public int ID;
	public int BoxLevel;
	public int BoxType;
	public int BoxID;
	public int TouchCount;
	public float BoxTouchCount;
	public float WeaponTouchCount;
	public float FeverCritical;
	public int ItemType;
	public int ItemIndex;
	public int Cost; 
	
	public BoxLevelData() 
	{
		ID = 0;
		BoxLevel = 0;
		BoxType = 0;
		BoxID = 0;
		TouchCount = 0;
		BoxTouchCount = 0f;
		WeaponTouchCount = 0f;
		FeverCritical = 0f;
		ItemType = 0;
		ItemIndex = 0;
		Cost = 0; 
	}
	
	/// <summary>
	/// Every field is a value type, so the copy shares nothing with data_. Passing null throws a
	/// NullReferenceException.
	/// </summary>
	public BoxLevelData(BoxLevelData data_)
	{
		ID = data_.ID;
		BoxLevel = data_.BoxLevel;
		BoxType = data_.BoxType;
		BoxID = data_.BoxID;
		TouchCount = data_.TouchCount;
		BoxTouchCount = data_.BoxTouchCount;
		WeaponTouchCount = data_.WeaponTouchCount;
		FeverCritical = data_.FeverCritical;
		ItemType = data_.ItemType;
		ItemIndex = data_.ItemIndex;
		Cost = data_.Cost; 
	}
};
