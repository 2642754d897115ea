/*
 * Evaluates mission progress against the save data in UserData and writes the result back into the
 * shared reward entries. OneDayMissionInit resets daily entries whose stored date differs from
 * TimeSc's current date. OneDayMissionCheck can add one step to a daily mission, then refreshes
 * the entry at index 7 from the number of claimed rewards. FeatMissionCheck picks the first
 * unclaimed tier of a feat mission and measures it against a game statistic chosen by type. The
 * reward entries are reference objects held in UserData, so every change made here is seen by the
 * UI rows that read them.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// Daily missions use only the first entry of Indemnify. With isCount true the mission gains
	/// one step of progress. With false it is only re-checked, which is how MissionPrefabSc redraws
	/// a row without counting anything. Once Clear is set the first block is skipped, so
	/// AccrueCount stops growing.
	/// </summary>
	public static MissionData.ONE_DAY_MISSION OneDayMissionCheck(int index, bool isCount)
	{
		MissionData.INDEMNIFY indemnify;
		indemnify = UserData.Mission[0].OneDayMission[index].Indemnify[0];
		if (indemnify.Clear == false)
		{
			if (isCount == true)
			{
				indemnify.AccrueCount ++;
			}

			// Example: ClearCount 3, AccrueCount 2, isCount true gives AccrueCount 3 and Clear
			// true.
			if (indemnify.AccrueCount >= indemnify.ClearCount)
			{
				indemnify.Clear = true;
			}
            else
            {
				indemnify.Clear = false;
            }
		}

	
		// Counts claimed rewards across all daily missions whose Type is neither 6 nor 8. The
		// mission at index 7 uses this count as its progress. Example: if four such missions have
		// GetItem set, cnt is 4.
		int cnt = 0;
		for (int i = 0; i < UserData.Mission[0].OneDayMission.Count; i++)
		{
            if (UserData.Mission[0].OneDayMission[i].Type != 6 && UserData.Mission[0].OneDayMission[i].Type != 8)
            {
                indemnify = UserData.Mission[0].OneDayMission[i].Indemnify[0];

                if (indemnify.GetItem == true)
                {
                    cnt++;
                }
            }
		}

		// The entry at index 7 is refreshed on every call, whatever index was passed, so its
		// progress follows claims made on other missions. It is only raised to Clear here and
		// never reset; that reset happens in OneDayMissionInit.
		indemnify = UserData.Mission[0].OneDayMission[7].Indemnify[0];

		if (indemnify.Clear == false)
		{
			indemnify.AccrueCount = cnt;
			if (indemnify.AccrueCount >= indemnify.ClearCount)
			{
				indemnify.Clear = true;
			}
		} 
		// Returns the list element itself, so the caller reads the fields just updated.
		return UserData.Mission[0].OneDayMission[index];
	}

	

	/// <summary>
	/// Any mission whose stored Year, Month or Day differs from TimeSc's current values gets
	/// today's date and its first reward entry zeroed: progress 0, not cleared, not claimed.
	/// Missions already stamped with today's date are left alone, so a second call on the same day
	/// changes nothing.
	/// </summary>
	public static void OneDayMissionInit()
	{
		// Returns without change when there is no mission set. The other methods here index
		// Mission[0] without this check.
		if (UserData.Mission.Count>0)
		{
			for (int i = 0; i < UserData.Mission[0].OneDayMission.Count; i++)
			{
				MissionData.ONE_DAY_MISSION data = UserData.Mission[0].OneDayMission[i];

	
				if (data.Year == TimeSc.Instance.Year && data.Month == TimeSc.Instance.Month && data.Day == TimeSc.Instance.Day)
				{

				}
                else
                {
					UserData.Mission[0].OneDayMission[i].Year = TimeSc.Instance.Year;
					UserData.Mission[0].OneDayMission[i].Month = TimeSc.Instance.Month;
					UserData.Mission[0].OneDayMission[i].Day = TimeSc.Instance.Day;
					UserData.Mission[0].OneDayMission[i].Indemnify[0].AccrueCount = 0;
					UserData.Mission[0].OneDayMission[i].Indemnify[0].Clear = false;
					UserData.Mission[0].OneDayMission[i].Indemnify[0].GetItem = false;
				}
			}
		}
	}



	/// <summary>
	/// ID becomes a FeatMission index by subtracting 110008; for example, ID 110010 gives index 2.
	/// DataID is matched against list entry IDs in cases 12, 14, 16 and 17, and type selects which
	/// statistic is measured. Returns the tier that was checked, or null when the mission has no
	/// tiers.
	/// </summary>
	public static MissionData.INDEMNIFY FeatMissionCheck(int ID, int DataID, int type)
	{
		MissionData.INDEMNIFY indemnify = null;
		int index = ID - 110008;

		// Picks the first tier whose reward is not yet claimed. If every tier is claimed, the loop
		// runs to the end and keeps the last tier, so a fully claimed mission keeps showing its
		// final tier. Example: claimed, claimed, unclaimed selects tier 2.
		for (int i = 0; i < UserData.Mission[0].FeatMission[index].Indemnify.Count; i++)
		{
			indemnify = UserData.Mission[0].FeatMission[index].Indemnify[i];
			if (indemnify.GetItem == false)
			{
				break;
			}
		}


        // Each case derives a progress value from UserData, raises Clear once that value reaches
        // ClearCount, and copies the value into AccrueCount. Clear is only set while the tier is
        // neither cleared nor claimed. AccrueCount is overwritten on every call, so displayed
        // progress keeps tracking the live value. A type not listed leaves the tier untouched.
        switch (type)
        {
            //			누적 보유 재화 획득량 
            case 10:
                {
                    if (indemnify != null)
                    {
                        if (indemnify.Clear == false && indemnify.GetItem == false)
                        {
                            if (UserData.CumulativeCoin >= indemnify.ClearCount)
                            {
                                indemnify.Clear = true;
                            }
                        }
                        indemnify.AccrueCount = UserData.CumulativeCoin;
                    }
                }
                break;

            //			상자 보유
            case 11:
                {
                    if (indemnify != null)
                    {
                        // Sums OpenCount over every entry in bInfoList; for example, counts 3 and
                        // 5 give 8.
                        int cnt = 0;
                        for (int i = 0; i < UserData.bInfoList.Count; i++)
                        {
                            cnt = cnt + UserData.bInfoList[i].OpenCount;
                        }

                        if (indemnify.Clear == false && indemnify.GetItem == false)
                        {
                            if (cnt >= indemnify.ClearCount)
                            {
                                indemnify.Clear = true;
                            }
                        }
                        indemnify.AccrueCount = cnt;
                    }
                }
                break;

            //			특정 상자 획득 
            case 12:
                {
                    if (indemnify != null)
                    {
                        // Only the entry whose ID equals DataID is measured. If none matches, the
                        // tier is left unchanged.
                        for (int i = 0; i < UserData.bInfoList.Count; i++)
                        {
                            if (DataID == UserData.bInfoList[i].ID)
                            {
                                if (indemnify.Clear == false && indemnify.GetItem == false)
                                {
                                    if (UserData.bInfoList[i].OpenCount >= indemnify.ClearCount)
                                    {
                                        indemnify.Clear = true;
                                    }
                                }
                                indemnify.AccrueCount = UserData.bInfoList[i].OpenCount;
                                break;
                            }
                        }
                    }
                }
                break;

            //			아이템 누적 사용
            case 13:
                {
                    if (indemnify != null)
                    {
                        // Sums UseCount over every entry in iInfoList.
                        int cnt = 0;
                        for (int i = 0; i < UserData.iInfoList.Count; i++)
                        {
                            cnt = cnt + UserData.iInfoList[i].UseCount;
                        }

                        if (indemnify.Clear == false && indemnify.GetItem == false)
                        {
                            if (cnt >= indemnify.ClearCount)
                            {
                                indemnify.Clear = true;
                            }
                        }
                        indemnify.AccrueCount = cnt;
                    }
                }
                break;

            //			특정 아이템  누적 사용
            case 14:
                {
                    if (indemnify != null)
                    {
                        // Only the iInfoList entry matching DataID counts. With no match, nothing
                        // changes.
                        for (int i = 0; i < UserData.iInfoList.Count; i++)
                        {
                            if (DataID == UserData.iInfoList[i].ID)
                            {
                                if (indemnify.Clear == false && indemnify.GetItem == false)
                                {
                                    if (UserData.iInfoList[i].UseCount >= indemnify.ClearCount)
                                    {
                                        indemnify.Clear = true;
                                    }
                                }
                                indemnify.AccrueCount = UserData.iInfoList[i].UseCount;
                                break;
                            }
                        }
                    }
                }
                break;

            //			자동 상자 레벨 
            case 15:
                {
                    if (indemnify != null)
                    {
                        if (indemnify.Clear == false && indemnify.GetItem == false)
                        {
                            if (UserData.AutoLevel >= indemnify.ClearCount)
                            {
                                indemnify.Clear = true;
                            }
                        }
                        indemnify.AccrueCount = UserData.AutoLevel;
                    }
                }
                break;

            //			특정 직업 레벨
            case 16:
                {
                    if (indemnify != null)
                    {
                        // Measures the Level of the Job entry whose ID equals DataID.
                        for (int i = 0; i < UserData.Job.Count; i++)
                        {
                            if (DataID == UserData.Job[i].ID)
                            {
                                if (indemnify.Clear == false && indemnify.GetItem == false)
                                {
                                    if (UserData.Job[i].Level >= indemnify.ClearCount)
                                    {
                                        indemnify.Clear = true;
                                    }
                                }
                                indemnify.AccrueCount = UserData.Job[i].Level;
                                break;
                            }
                        }
                    }
                }
                break;

            //			특정 상자  레벨 
            case 17:
                {
                    if (indemnify != null)
                    {
                        // Matches DataID against BoxID rather than ID.
                        for (int i = 0; i < UserData.bLevel.Count; i++)
                        {
                            if (DataID == UserData.bLevel[i].BoxID)
                            {
                                if (indemnify.Clear == false && indemnify.GetItem == false)
                                {
                                    if (UserData.bLevel[i].BoxLevel >= indemnify.ClearCount)
                                    {
                                        indemnify.Clear = true;
                                    }
                                }
                                indemnify.AccrueCount = UserData.bLevel[i].BoxLevel;
                                break;
                            }
                        }
                    }
                }
                break;

            // Clears the tier without any progress test and calls SetBackGround each time this
            // type is checked. AccrueCount is not touched.
            case 18:
                {
                    if (indemnify != null)
                    {
                        indemnify.Clear = true;
                        BackgroundSc.Instance.SetBackGround();
                    }
                }
                break;
        }

		

		return indemnify;
	}
}
