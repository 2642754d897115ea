/*
 * Holds a frame ID, tile number and item index, all starting at zero.
 */
using UnityEngine;

public class TileData  {
	public int FrameID;
	public int TileNum;
	public int ItemIndex;

	public TileData()
	{
	}
}
