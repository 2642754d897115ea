/*
 * Holds one collection row: five item fields, each paired with a count, plus reward type and
 * reward fields. The default constructor zeroes all of them, and the copy constructor duplicates
 * each field.
 */
using UnityEngine; 

public class CollectionData {

	public int ID;
	public int Item_1;
	public int Item_1_Count;
	public int Item_2;
	public int Item_2_Count;
	public int Item_3;
	public int Item_3_Count;
	public int Item_4;
	public int Item_4_Count;
	public int Item_5;
	public int Item_5_Count;
	public int RewardType;
	public int Reward;

	public CollectionData() 
	{
		ID = 0;
		Item_1 = 0;
		Item_1_Count = 0;
		Item_2 = 0;
		Item_2_Count = 0;
		Item_3 = 0;
		Item_3_Count = 0;
		Item_4 = 0;
		Item_4_Count = 0;
		Item_5 = 0;
		Item_5_Count = 0;
		RewardType = 0;
		Reward = 0;
	}
	
	/// <summary>
	/// All thirteen fields are ints, so later edits to the copy never reach data_. A null argument
	/// throws a NullReferenceException.
	/// </summary>
	public CollectionData(CollectionData data_)
	{
		ID = data_.ID;
		Item_1 = data_.Item_1;
		Item_1_Count = data_.Item_1_Count;
		Item_2 = data_.Item_2;
		Item_2_Count = data_.Item_2_Count;
		Item_3 = data_.Item_3;
		Item_3_Count = data_.Item_3_Count;
		Item_4 = data_.Item_4;
		Item_4_Count = data_.Item_4_Count;
		Item_5 = data_.Item_5;
		Item_5_Count = data_.Item_5_Count;
		RewardType = data_.RewardType;
		Reward = data_.Reward;
	}
};
