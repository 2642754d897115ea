/*
 * Serializable record of one space: ID, type, phase, two equip counts, name, image, three prices,
 * and a list of item ID and count pairs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MySpaceData {
	public int ID;
	public int Type;
	public int Phase;
	public int EquipCount;
	public int EquipItemCount;

	public string Name = string.Empty;
	public string Image = string.Empty;
	
	public int BuildPrice;
	public int CollectCompletePrice;
	public int BuildCompletePrice;
	
	public List<Item> item = new List<Item>();

	[System.Serializable]
	public class Item{
		public int 		 	Item_ID;
		public int 		 	Item_Count;
		
	}
	
	/// <summary>
	/// Type and Phase are not set here and keep the int default of 0.
	/// </summary>
	public MySpaceData()
	{
		ID = 0;
		Name = string.Empty;
		Image = string.Empty;
		
		item = new List<Item>();
		EquipCount 			= 0;
		EquipItemCount 		= 0;
		BuildPrice 			= 0;
		CollectCompletePrice 		= 0;
		BuildCompletePrice 	= 0;
	}
	
	public MySpaceData(MySpaceData data_)
	{
		ID 							= data_.ID;
		Type 						= data_.Type;
		Phase 						= data_.Phase;
		Name 						= data_.Name;
		Image 						= data_.Image;
		
		// The item list is shared with data_, not copied, so edits made through one instance
		// appear in the other.
		item 						= data_.item;
		EquipCount 					= data_.EquipCount;
		EquipItemCount 				= data_.EquipItemCount;
		BuildPrice 					= data_.BuildPrice;
		CollectCompletePrice 		= data_.CollectCompletePrice;
		BuildCompletePrice 			= data_.BuildCompletePrice;

	}
}
