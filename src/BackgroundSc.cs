/*
 * Chooses the scene background sprite from user data. Instance looks up the component in the scene
 * on first use and caches it.
 */
using UnityEngine;

public class BackgroundSc : MonoBehaviour
{
    static private BackgroundSc _Instance;
    public static BackgroundSc Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof (BackgroundSc)) as BackgroundSc;

            return _Instance;
        }
    }

    public UISprite BG;

    // The chosen background (BGSelectIndex, a BGData ID; "0" = none), else the newest event background,
    // else the last background that the cumulative coins have reached.
    public void SetBackGround()
    {
        BGData data = null;
        if (UserData.BGSelectIndex != "0")
            data = DataReader.Instance.GetBGData(int.Parse(UserData.BGSelectIndex));

        if (data == null && UserData.EventBG.Count > 0)
            data = DataReader.Instance.GetBGData(UserData.EventBG[UserData.EventBG.Count - 1].ID);

        if (data == null)
        {
            // The last qualifying entry wins, so list order matters. With thresholds 0, 1000 and
            // 5000 and 3000 cumulative coins, the 1000 entry is picked. Type 2 entries never
            // qualify here.
            for (int i = 0; i < DataReader.Instance.BGDataList.Count; i++)
            {
                if (DataReader.Instance.BGDataList[i].Type != 2 && UserData.CumulativeCoin >= DataReader.Instance.BGDataList[i].BoxCount)
                    data = DataReader.Instance.BGDataList[i];
            }
        }

        // If nothing qualifies, the sprite keeps whatever it showed before.
        if (data != null)
            BG.spriteName = data.Image;
    }
}
