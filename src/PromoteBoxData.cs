/*
 * Record with its own ID, a separate BoxID, a name, an image, explanation text and a buy price. It
 * has a zeroing constructor and a field-by-field copy constructor.
 */
using UnityEngine;

public class PromoteBoxData {

	public int		ID;
	public int		BoxID;
	public string	BoxName = string.Empty;
	public string	BoxImage = string.Empty;
	public string	Explain = string.Empty;
	public int		BuyPrice;

	public PromoteBoxData()
	{
		ID 				= 0;
		BoxID 			= 0;
		BoxName 		= string.Empty;
		BoxImage 		= string.Empty;
		Explain 		= string.Empty;
		BuyPrice		= 0;
	}

	public PromoteBoxData(PromoteBoxData data_)
	{
		ID 				= data_.ID;
		BoxID 			= data_.BoxID;
		BoxName 		= data_.BoxName;
		BoxImage 		= data_.BoxImage;
		Explain 		= data_.Explain;
		BuyPrice 		= data_.BuyPrice;
	}
}
