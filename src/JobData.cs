/*
 * Record for one job: identity and level range, display text and image, timing, box counts, and
 * two buy type and sum pairs, the second for the bank. DriveData.SetData reads one of these from
 * DataReader for each saved job. It copies only dTime, MaxLevel, GetBox, GetMaxBox, LevelUpBox,
 * BankBuyType and BankBuySum into the saved record, and the rest are not copied there.
 */
using UnityEngine;

public class JobData {
	public int			ID;
	public int			Class;
	public int			Level;
	public int			MaxLevel;
	public string		NickName = string.Empty;
	public string		Image = string.Empty;
	public int			dTime;
	public int			BoxID;
	public int			GetBox;
	public int			GetMaxBox;
	public int			LevelUpBox;

	public int			BuyType;
	public int			BuySum;
	
	public int			BankBuyType;
	public int			BankBuySum;

	public string		Explain = string.Empty;
	public string		Warning = string.Empty;

	public JobData()
	{
		ID 				= 0;
		Class			= 0;
		Level			= 0;
		MaxLevel		= 0;
		NickName		= string.Empty;
		Image			= string.Empty;
		dTime			= 0;
		BoxID			= 0;
		GetBox			= 0;
		GetMaxBox		= 0;
		LevelUpBox		= 0;

		BuyType			= 0;
		BuySum			= 0;
 
		BankBuyType		= 0;
		BankBuySum		= 0;

		Explain			= string.Empty;
		Warning			= string.Empty;
	}

	/// <summary>
	/// Copies all seventeen fields into a new object.
	/// </summary>
	public JobData(JobData data_)
	{
		ID 				= data_.ID;
		Class			= data_.Class;
		Level			= data_.Level;
		MaxLevel		= data_.MaxLevel;
		NickName		= data_.NickName;
		Image			= data_.Image;
		dTime			= data_.dTime;
		BoxID			= data_.BoxID;
		GetBox			= data_.GetBox;
		GetMaxBox		= data_.GetMaxBox;
		LevelUpBox		= data_.LevelUpBox;
		
		BuyType			= data_.BuyType;
		BuySum			= data_.BuySum;
		
		BankBuyType		= data_.BankBuyType;
		BankBuySum		= data_.BankBuySum;

		Explain			= data_.Explain;
		Warning			= data_.Warning;
	}
}
