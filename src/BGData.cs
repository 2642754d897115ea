/*
 * Plain record for one background: its type, display name, sprite image and the cumulative-coin
 * threshold (BoxCount) that BackgroundSc compares against.
 */
using UnityEngine;

public class BGData {
	public int		ID;
	public int		Type;
	public string	Name = string.Empty;
	public string	Image = string.Empty;
	public int		BoxCount;

	public BGData()
	{
		ID			= 0;
		Type		= 0;
		Name		= string.Empty;
		Image		= string.Empty;
		BoxCount	= 0;
	}
}
