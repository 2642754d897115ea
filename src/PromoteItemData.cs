/*
 * Plain record of ID, type, name and image, with a default constructor that zeroes them and a copy
 * constructor.
 */
using UnityEngine;

public class PromoteItemData {
	public int		ID;
	public int		Type;		
	public string	Name = string.Empty;
	public string	Image = string.Empty;
	
	public PromoteItemData()
	{
		ID 				= 0;
		Type 			= 0;
		Name 			= string.Empty;
		Image 			= string.Empty;
	}
	
	public PromoteItemData(PromoteItemData data_)
	{
		ID 				= data_.ID;
		Type 			= data_.Type;
		Name 			= data_.Name;
		Image 			= data_.Image;
	}
}
