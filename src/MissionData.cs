/*
 * Serializable container for two mission lists, one-day missions and feat missions. Each mission
 * carries a list of INDEMNIFY entries holding counts and two flags. One-day missions also keep
 * year, month and day as strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MissionData  {

	public  List<ONE_DAY_MISSION>	    OneDayMission = new List<ONE_DAY_MISSION>();
	
	public List<FEAT_MISSION>	        FeatMission = new List<FEAT_MISSION>();

	//==================================================================

	[Serializable]
	public class ONE_DAY_MISSION{
		public int 						ID;
		public int 						Category;
		public int				        Type;
		public int						DataID;
		public string					Explain = string.Empty;
		public string					Year = string.Empty;
		public string					Month = string.Empty;
		public string					Day = string.Empty;
		
		public List<INDEMNIFY>			Indemnify = new List<INDEMNIFY>();
	}

	[Serializable]
	public class FEAT_MISSION{
		public int 						ID;
		public int 						Category;
		public int				        Type;
		public int						DataID;
		public string					Explain = string.Empty;

		public List<INDEMNIFY>			Indemnify = new List<INDEMNIFY>();
	}

	[Serializable]
	public class INDEMNIFY{
		
		public int						ClearCount;
		public int				        Type;
		public int						GetNum;
		public int                      AccrueCount;
        public bool                     Clear;
		public bool						GetItem;
		
	}

	//==================================================================

	public MissionData()
	{
		OneDayMission 	= new List<ONE_DAY_MISSION>();
		FeatMission 	= new List<FEAT_MISSION>();
	}
	
	/// <summary>
	/// The copy shares both lists with data_ rather than copying them, so adding, removing or
	/// changing missions through one instance shows up in the other. DriveData.SetData builds its
	/// Mission list this way.
	/// </summary>
	public MissionData(MissionData data_)
	{
		OneDayMission 	= data_.OneDayMission;
		FeatMission 	= data_.FeatMission;
	}
}
