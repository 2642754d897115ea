/*
 * Plain record of an implement's ID, grade, image, name, touch and use counts, critical value and
 * cost. All three constructors set the same eight fields. The default one zeroes or empties them,
 * and the other two copy them from another ImplementData or from UserData.DriveImplementData.
 */
using UnityEngine;

public class ImplementData {
	public int		ID;
	public int		Grade;
	public string	Image = string.Empty;
	public string	Name = string.Empty;
	public int		TouchCount;
	public int		UseCount;
	public int		Critical;
	public int		Cost;

	public ImplementData()
	{
		ID 		= 0;
		Grade	= 0;
		Image	= string.Empty;
		Name	= string.Empty;

		TouchCount 	= 0;
		UseCount	= 0;
		Critical	= 0;
		Cost		= 0;
	}

	public ImplementData(ImplementData data_)
	{
		ID 			= data_.ID;
		Grade 		= data_.Grade;
		Image 		= data_.Image;
		Name		= data_.Name;
		TouchCount 	= data_.TouchCount;
		UseCount 	= data_.UseCount;
		Critical 	= data_.Critical;
		Cost 		= data_.Cost;
	}

	public ImplementData(UserData.DriveImplementData data_)
	{
		ID 			= data_.ID;
		Grade 		= data_.Grade;
		Image 		= data_.Image;
		Name		= data_.Name;
		TouchCount 	= data_.TouchCount;
		UseCount 	= data_.UseCount;
		Critical 	= data_.Critical;
		Cost 		= data_.Cost;
	}
}
