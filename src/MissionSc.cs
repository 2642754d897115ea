/*
 * Runs the mission window: it builds one MissionPrefabSc row per daily and feat mission, switches
 * between the two tabs and redraws the rows. It also plays the reward pop-ups and slides the
 * window in and out with iTween. Rows are created once in Start and then refreshed in place. Daily
 * rows rely on OneDayMissionList and OneDayMissionData staying in the same order, and feat rows on
 * FeatMissionList matching UserData's FeatMission order. The rows call back into this component
 * through the Instance property.
 */
using UnityEngine;
using System.Collections;

public class MissionSc : MonoBehaviour {

	public enum MISSION
	{
		ONE_DAY,
		FEAT,
		END
	}
	public MISSION mission;
	public GameObject MissionWindow;

	public GameObject MissionPrefab;
	public UIScrollView OneDayScrollView;
	public UIScrollView FeatScrollView;
	public UIGrid OneDayScrollGrid;
	public UIGrid FeatScrollGrid;
	/// <summary>
	/// Indexed by MISSION value, 0 for daily and 1 for feat, in both TopBtn and MissionObj.
	/// </summary>
	public GameObject[] TopBtn = new GameObject[2];
	public GameObject[] MissionObj = new GameObject[2];
	/// <summary>
	/// Pool of five pop-up objects reused in turn by GetBoxAniPlay; GetBoxIndex is the next one to
	/// use.
	/// </summary>
	public GameObject[] GetBox = new GameObject[5];
	public int GetBoxIndex = 0;

	/// <summary>
	/// Parallel to OneDayMissionList: entry i is the data shown by row i.
	/// </summary>
	public System.Collections.Generic.List<MissionData.ONE_DAY_MISSION> OneDayMissionData = new System.Collections.Generic.List<MissionData.ONE_DAY_MISSION>();
	public System.Collections.Generic.List<GameObject> OneDayMissionList = new System.Collections.Generic.List<GameObject>();
	public System.Collections.Generic.List<GameObject> FeatMissionList = new System.Collections.Generic.List<GameObject>();


	private static MissionSc _Instance;
	/// <summary>
	/// Finds the scene's MissionSc on first use and caches it. If none exists, the lookup runs
	/// again on the next call.
	/// </summary>
	public static MissionSc Instance
	{
		get
		{
			if( _Instance )
			{

			}
			else
			{
				_Instance = FindObjectOfType( typeof( MissionSc ) ) as MissionSc;
			}

			return _Instance;
		}
	}
	void Start () 
	{
		SetListInfo();
		UIEventListener.Get(TopBtn[0]).onClick  = OneDayBtnClieck;
		UIEventListener.Get(TopBtn[1]).onClick  = FeatBtnClieck;
	}
	

	void Update () 
	{

	}

	/// <summary>
	/// Unity calls OnEnable before Start the first time the object is enabled, so that first
	/// refresh finds empty row lists and does nothing. Later activations refresh the rows built by
	/// Start.
	/// </summary>
	void OnEnable()
	{
		MoveUpWindow();
		ReSetInfo();
	}

	void OneDayBtnClieck(GameObject obj)
	{
		mission = MISSION.ONE_DAY;
		SetTopBtnUI();
		ReSetInfo();
	}

	void FeatBtnClieck(GameObject obj)
	{
		mission = MISSION.FEAT;
		SetTopBtnUI();
		ReSetInfo();
	}


	void SetTopBtnUI()
	{
		// Loops over the two tabs (END is 2). The selected tab shows its on children and its
		// content object; the other shows its off children.
		for (int i = 0; i < (int)MISSION.END; i++)
		{
			if (mission == (MISSION)i)
			{
				TopBtn[i].transform.FindChild("back_off").gameObject.SetActive(false);
				TopBtn[i].transform.FindChild("Label_off").gameObject.SetActive(false);
				TopBtn[i].transform.FindChild("Label_on").gameObject.SetActive(true);
				TopBtn[i].transform.FindChild("back_on").gameObject.SetActive(true);
				MissionObj[i].SetActive(true);
			}
			else
			{
				TopBtn[i].transform.FindChild("back_off").gameObject.SetActive(true);
				TopBtn[i].transform.FindChild("Label_off").gameObject.SetActive(true);
				TopBtn[i].transform.FindChild("Label_on").gameObject.SetActive(false);
				TopBtn[i].transform.FindChild("back_on").gameObject.SetActive(false);
				MissionObj[i].SetActive(false);
			}
		}
	}
	void SetListInfo()
	{
		SetOneDayMissionList();
		SetFeatMissionList();
	}

	void ReSetInfo()
	{
		ReSetOneDayMissionList();
		ReSetFeatMissionList();
	}

	void SetOneDayMissionList()
	{
		for (int i = 0; i < UserData.Mission[0].OneDayMission.Count; i++)
		{
			// Type 6 daily missions get no row.
			if (UserData.Mission[0].OneDayMission[i].Type != 6)
			{
				MissionData.ONE_DAY_MISSION data = UserData.Mission[0].OneDayMission[i];
				GameObject prefab = NGUITools.AddChild(OneDayScrollGrid.gameObject, MissionPrefab);
				prefab.name = data.ID.ToString();
				prefab.GetComponent<MissionPrefabSc>().OneDaySetInfo(data);
				OneDayMissionList.Add(prefab);
				OneDayMissionData.Add(data);
			}
		}

		// Enabling the SpringPanel with target zero pulls the scroll view back to its start before
		// the grid is laid out again.
		if (OneDayScrollView.GetComponent<SpringPanel>() != null)
		{
			OneDayScrollView.GetComponent<SpringPanel>().enabled = true;
			OneDayScrollView.GetComponent<SpringPanel>().target = Vector3.zero;
		}
		OneDayScrollGrid.repositionNow = true;
		OneDayScrollGrid.Reposition();
	}

	/// <summary>
	/// Redraws rows in place; OneDaySetInfo re-evaluates each mission, so new cleared or claimed
	/// states appear without rebuilding.
	/// </summary>
	public void ReSetOneDayMissionList()
	{
		for (int i = 0; i < OneDayMissionData.Count; i++)
		{
			OneDayMissionList[i].GetComponent<MissionPrefabSc>().OneDaySetInfo(OneDayMissionData[i]);
		}

		if (OneDayScrollView.GetComponent<SpringPanel>() != null)
		{
			OneDayScrollView.GetComponent<SpringPanel>().enabled = true;
			OneDayScrollView.GetComponent<SpringPanel>().target = Vector3.zero;
		}
		OneDayScrollGrid.repositionNow = true;
		OneDayScrollGrid.Reposition();
	}

	/// <summary>
	/// Same redraw as ReSetOneDayMissionList but without resetting the scroll position, so claiming
	/// a reward leaves the list where it was.
	/// </summary>
	public void OneDayMissionBtnClick()
	{
		for (int i = 0; i < OneDayMissionData.Count; i++)
		{
			OneDayMissionList[i].GetComponent<MissionPrefabSc>().OneDaySetInfo(OneDayMissionData[i]);
		}
	}

	void SetFeatMissionList()
	{
		for (int i = 0; i < UserData.Mission[0].FeatMission.Count; i++)
		{
			MissionData.FEAT_MISSION data = UserData.Mission[0].FeatMission[i];
			GameObject prefab = NGUITools.AddChild(FeatScrollGrid.gameObject, MissionPrefab);
			prefab.name = data.Type + "_" + data.ID;
			prefab.GetComponent<MissionPrefabSc>().FeatSetInfo(data);
			FeatMissionList.Add(prefab);
			// A type 18 row is shown only when TimeSc's Month string is "12" or "1".
			if (data.Type == 18)
			{
				if (TimeSc.Instance.Month != "12" && TimeSc.Instance.Month != "1")
				{
					prefab.SetActive(false);
				}
				else
				{
					prefab.SetActive(true);
				}
			}
		}

		if (FeatScrollView.GetComponent<SpringPanel>() != null)
		{
			FeatScrollView.GetComponent<SpringPanel>().enabled = true;
			FeatScrollView.GetComponent<SpringPanel>().target = Vector3.zero;
		}
		FeatScrollGrid.repositionNow = true;
		FeatScrollGrid.Reposition();
	}

	void ReSetFeatMissionList()
	{
		for (int i = 0; i < FeatMissionList.Count; i++)
		{
			// Reads data by position, which works because SetFeatMissionList made one row for
			// every FeatMission entry, in order.
			MissionData.FEAT_MISSION data = UserData.Mission[0].FeatMission[i];
			FeatMissionList[i].GetComponent<MissionPrefabSc>().FeatSetInfo(data);
			if (data.Type == 18)
			{
				if (TimeSc.Instance.Month != "12" && TimeSc.Instance.Month != "1")
				{
					FeatMissionList[i].SetActive(false);
				}
				else
				{
					FeatMissionList[i].SetActive(true);
				}
			}
		}

		if (FeatScrollView.GetComponent<SpringPanel>() != null)
		{
			FeatScrollView.GetComponent<SpringPanel>().enabled = true;
			FeatScrollView.GetComponent<SpringPanel>().target = Vector3.zero;
		}
		FeatScrollGrid.repositionNow = true;
		FeatScrollGrid.Reposition();
	}

	/// <summary>
	/// Shows the next pooled pop-up rising from 30 to 100 units above the source's local position,
	/// with a coin or jewel icon and an "x" count, and hides it after one second. index is copied
	/// before GetBoxIndex moves on, so the hide affects the object this call used. GetBoxIndex
	/// wraps from 4 back to 0.
	/// </summary>
	public IEnumerator GetBoxAniPlay(Transform from , int type, int Goods)
	{	
		int index = GetBoxIndex;
		GetBox[index].SetActive(true);
		// Reparented to the source's parent so the tween values, taken from the source's
		// localPosition, are in the same space.
		GetBox[index].transform.parent = from.parent;
		GetBox[index].transform.localPosition = Vector3.zero;
		GetBox[index].GetComponent<TweenPosition>().from = new Vector3(from.localPosition.x, from.localPosition.y + 30, from.localPosition.z);
		GetBox[index].GetComponent<TweenPosition>().to = new Vector3(from.localPosition.x, from.localPosition.y + 100, from.localPosition.z);
		GetBox[index].GetComponent<TweenPosition>().ResetToBeginning();
		GetBox[index].GetComponent<TweenPosition>().Play(true);
		GetBox[index].GetComponent<TweenAlpha>().ResetToBeginning();
		GetBox[index].GetComponent<TweenAlpha>().Play(true);
		Transform Boxicon = GetBox[index].transform.FindChild("icon");
		Transform Jewelicon = GetBox[index].transform.FindChild("Jewel");
		UILabel label = GetBox[index].transform.FindChild("GetBox").GetComponent<UILabel>();

		label.text = "x" + Goods.ToString("N0");
		if (type == 1)
		{
			Boxicon.gameObject.SetActive(true);
			Jewelicon.gameObject.SetActive(false);
			// Uses the same integer width estimate as the reward buttons, at y -4.
			Boxicon.localPosition = new Vector3(-(label.fontSize/2*label.text.Length/2)-2, -4, 0);
		}
		else
		{
			Boxicon.gameObject.SetActive(false);
			Jewelicon.gameObject.SetActive(true);
			Jewelicon.localPosition = new Vector3(-(label.fontSize/2*label.text.Length/2)-2, -4, 0);
		}
		GetBoxIndex ++;
		if (GetBoxIndex >= 5)
		{
			GetBoxIndex = 0;
		}
		yield return new WaitForSeconds(1);
		GetBox[index].SetActive(false);
	}








	/// <summary>
	/// Places the window 1200 units below and tweens it up to the origin over 1.5 seconds;
	/// MoveDownWindow runs the same tween in reverse.
	/// </summary>
	void MoveUpWindow()
	{
		MissionWindow.transform.localPosition = new Vector3(0, -1200, 0);

		Hashtable param = new Hashtable();
		param.Add("position",new Vector3(0, 0f, 0));
		param.Add("islocal",true);
		param.Add("time",1.5f);
		param.Add("easetype",iTween.EaseType.easeInOutQuart);
		iTween.MoveTo(MissionWindow, param);		
	}


	public  void MoveDownWindow()
	{
		MissionWindow.transform.localPosition = new Vector3(0, 0, 0);

		Hashtable param = new Hashtable();
		param.Add("position",new Vector3(0, -1200f, 0));
		param.Add("islocal",true);
		param.Add("time",1.5f);
		param.Add("easetype",iTween.EaseType.easeInOutQuart);
		iTween.MoveTo(MissionWindow, param);
	}
}
