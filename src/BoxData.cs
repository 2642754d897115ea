/*
 * Box definition record: sort order, name, image, touch count and time, a fail value, a grade
 * range, and five item/grade pairs. It also holds the box gained and the goods type and cost of
 * buying it. There are three ways to build one: all fields zero or empty, a field-by-field copy of
 * another BoxData, or a copy of a UserData.DriveBoxData.
 */
using UnityEngine;

public class BoxData {
	public int		ID;
	public int		Type;
	public int		Sort;
	public string	Name = string.Empty;
	public string	Image = string.Empty;
	public int		TouchCount;
	public int		TouchTime;
	public int		PerFail;
	public int		MinGrade;
	public int		MaxGrade;
	public int		Item_1;
	public int		Item_Grade_1;
	public int		Item_2;
	public int		Item_Grade_2;
	public int		Item_3;
	public int		Item_Grade_3;
	public int		Item_4;
	public int		Item_Grade_4;
	public int		Item_5;
	public int		Item_Grade_5;
	public int		GetBox;
	public int		GoodsType;
	public int		Cost;

	public BoxData()
	{
		ID = 0;
		Type = 0;
		Sort = 0;
		Name = string.Empty;
		Image = string.Empty;
		TouchCount = 0;
		TouchTime = 0;
		PerFail = 0;
		MinGrade = 0;
		MaxGrade = 0;
		Item_1 = 0;
		Item_Grade_1 = 0;
		Item_2 = 0;
		Item_Grade_2 = 0;
		Item_3 = 0;
		Item_Grade_3 = 0;
		Item_4 = 0;
		Item_Grade_4 = 0;
		Item_5 = 0;
		Item_Grade_5 = 0;
		GetBox = 0;
		GoodsType = 0;
		Cost = 0;
	}

	/// <summary>
	/// The copy gets its own field values, so changing the copy's numbers leaves the source
	/// unchanged. The strings share their values, which is harmless because strings are immutable.
	/// </summary>
	public BoxData(BoxData data_)
	{
		ID = data_.ID;
		Type = data_.Type;
		Sort = data_.Sort;
		Name = data_.Name;
		Image = data_.Image;
		TouchCount = data_.TouchCount;
		TouchTime = data_.TouchTime;
		PerFail = data_.PerFail;
		MinGrade = data_.MinGrade;
		MaxGrade = data_.MaxGrade;
		Item_1 = data_.Item_1;
		Item_Grade_1 = data_.Item_Grade_1;
		Item_2 = data_.Item_2;
		Item_Grade_2 = data_.Item_Grade_2;
		Item_3 = data_.Item_3;
		Item_Grade_3 = data_.Item_Grade_3;
		Item_4 = data_.Item_4;
		Item_Grade_4 = data_.Item_Grade_4;
		Item_5 = data_.Item_5;
		Item_Grade_5 = data_.Item_Grade_5;
		GetBox = data_.GetBox;
		GoodsType = data_.GoodsType;
		Cost = data_.Cost;
	}

	/// <summary>
	/// Sort is not copied from the DriveBoxData, so a box built this way keeps Sort at its default
	/// 0.
	/// </summary>
	public BoxData(UserData.DriveBoxData data_)
	{
		ID = data_.ID;
		Type = data_.Type;
		Name = data_.Name;
		Image = data_.Image;
		TouchCount = data_.TouchCount;
		TouchTime = data_.TouchTime;
		PerFail = data_.PerFail;
		MinGrade = data_.MinGrade;
		MaxGrade = data_.MaxGrade;
		Item_1 = data_.Item_1;
		Item_Grade_1 = data_.Item_Grade_1;
		Item_2 = data_.Item_2;
		Item_Grade_2 = data_.Item_Grade_2;
		Item_3 = data_.Item_3;
		Item_Grade_3 = data_.Item_Grade_3;
		Item_4 = data_.Item_4;
		Item_Grade_4 = data_.Item_Grade_4;
		Item_5 = data_.Item_5;
		Item_Grade_5 = data_.Item_Grade_5;
		GetBox = data_.GetBox;
		GoodsType = data_.GoodsType;
		Cost = data_.Cost;
	}
}
