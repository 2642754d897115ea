/*
 * Plain record for one attendance day: its day number and the type and index of the reward it
 * grants.
 */
using UnityEngine;

public class AttendanceData {
	public int		ID;
	public int		Day;
	public int		ItemType;
	public int		ItemIndex;

	public AttendanceData()
	{
		ID			= 0;
		Day			= 0;
		ItemType	= 0;
		ItemIndex	= 0;
	}
}
