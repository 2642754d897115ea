/*
 * Plain record for one auto-hand level row: touch count, touch time and speed, and the upgrade and
 * use costs, all zero by default.
 */
using UnityEngine;

public class AutoData {
	public int		ID;
	public int		Level;
	public int		MaxLevel;
	public int		TouchCount;
	public float	TouchTime;
	public float	TouchSpeed;
	public int		UpgradeCost;
	public int		UseCost;

	public AutoData()
	{
		ID			= 0;
		Level		= 0;
		MaxLevel	= 0;
		TouchCount	= 0;
		TouchTime	= 0.0f;
		TouchSpeed	= 0.0f;
		UpgradeCost	= 0;
		UseCost		= 0;
	}
}
