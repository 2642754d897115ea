/*
 * Holds FrameID, BGNum and BGIndex, three ints that start at zero.
 */
using UnityEngine;

public class FrameBGData  {
	public int FrameID;
	public int BGNum;
	public int BGIndex;

	public FrameBGData()
	{
	}
}
