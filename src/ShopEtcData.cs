/*
 * Plain record with ID, name, explanation, image and cost; the default constructor empties them
 * and the copy constructor copies all five.
 */
using UnityEngine;

public class ShopEtcData {
	public int 		ID;
	public string	Name = string.Empty;
	public string	Explain = string.Empty;
	public string	Image = string.Empty;
	public int		Cost;
	
	public ShopEtcData()
	{
		ID 			= 0;
		Name 		= string.Empty;
		Explain 	= string.Empty;
		Image 		= string.Empty;
		Cost 		= 0;
	}
		
	public ShopEtcData(ShopEtcData data_)
	{
		ID 			= data_.ID;
		Name 		= data_.Name;
		Explain 	= data_.Explain;
		Image 		= data_.Image;
		Cost 		= data_.Cost;
	}
}
