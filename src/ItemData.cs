/*
 * Plain record of an item: ID, type, collection index, grade, image, name and two costs, Cost and
 * CFCost. The default constructor zeroes everything, and the copy constructor copies all eight
 * fields.
 */
using UnityEngine;
using System;

public class ItemData {
	public int		ID;
	public int		Type;
	public int		CollectionIndex;
	public int		Grade;
	public string	Image = string.Empty;
	public string	Name = string.Empty;
	public int		Cost;
	public int		CFCost;

	public ItemData()
	{
		ID 				= 0;
		Type 			= 0;
		CollectionIndex = 0;
		Grade 			= 0;
		Image 			= string.Empty;
		Name 			= string.Empty;
		Cost 			= 0;
		CFCost			= 0;
	}

	public ItemData(ItemData data_)
	{
		ID 				= data_.ID;
		Type 			= data_.Type;
		CollectionIndex = data_.CollectionIndex;
		Grade 			= data_.Grade;
		Image 			= data_.Image;
		Name 			= data_.Name;
		Cost 			= data_.Cost;
		CFCost			= data_.CFCost;
	}
}
