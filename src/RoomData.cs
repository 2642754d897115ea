/*
 * Plain record of a room's ID, image, goods type and cost, with zeroing and copying constructors.
 */
using UnityEngine;

public class RoomData {
	public int ID;
	public string Image = string.Empty;
	public int GoodsType;
	public int Cost;
	
	public RoomData()
	{
		ID = 0;
		Image = string.Empty;
		GoodsType = 0;
		Cost = 0;
	}

	public RoomData(RoomData data_)
	{
		ID = data_.ID;
		Image = data_.Image;
		GoodsType = data_.GoodsType;
		Cost = data_.Cost;
	}
}
