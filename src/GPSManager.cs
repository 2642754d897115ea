/*
 * Google Play Games wrapper, found in the scene and cached on first use. It signs in and out,
 * reports four leaderboard scores and shows the leaderboard. It also keeps a byte array to write
 * as a cloud save, and passes a read save to DataManager.DriveLoadData.
 */
using UnityEngine;

public class GPSManager : MonoBehaviour
{
    private static GPSManager _Instance;
    public static GPSManager Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof(GPSManager)) as GPSManager;

            return _Instance;
        }
    }

    /// <summary>
    /// Each name's ToString() is used as the leaderboard ID in ReportScore, so renaming a value
    /// changes the board it reports to.
    /// </summary>
    public enum BOARDTYPE { TOTAL_COIN, MYHAND_LEVEL, TOTAL_IMPLEMENT, TOTAL_OPENBOX }

    // DataManager.DriveSaveData 에서 만든 저장 데이터
    private byte[] SaveData;

    public void Init()
    {
        PlayGames.SignIn();
    }

    public bool CheckLogin()
    {
        return PlayGames.IsSignedIn;
    }

    public void LogoutGPS()
    {
        PlayGames.SignOut();
    }

    #region 리더보드
    public void SetLeaderBoard(BOARDTYPE type)
    {
        // The score is a long, while the sums below are added as int.
        long score = 0;

        if (type == BOARDTYPE.TOTAL_COIN)
            score = UserData.CumulativeCoin;
        else if (type == BOARDTYPE.MYHAND_LEVEL)
            score = UserData.AutoLevel;
        else if (type == BOARDTYPE.TOTAL_IMPLEMENT)
        {
            // The implement score is the total BuyCount over all entries in iInfoList.
            for (int i = 0; i < UserData.iInfoList.Count; i++)
                score += UserData.iInfoList[i].BuyCount;
        }
        else if (type == BOARDTYPE.TOTAL_OPENBOX)
            score = UserBoxOpenCount();

        PlayGames.ReportScore(type.ToString(), score);
    }

    /// <summary>
    /// Adds OpenCount across every box entry. With two boxes opened 3 and 5 times, the result is 8.
    /// </summary>
    public int UserBoxOpenCount()
    {
        int count = 0;

        for (int i = 0; i < UserData.bInfoList.Count; i++)
            count += UserData.bInfoList[i].OpenCount;

        return count;
    }

    public void ShowLeaderBoard()
    {
        PlayGames.ShowLeaderboard();
    }
    #endregion

    #region 클라우드 저장 / 불러오기
    /// <summary>
    /// Holds the byte array that SaveToCloud writes. Call this first, or the previous value is
    /// written.
    /// </summary>
    public void SetSaveData(byte[] data)
    {
        SaveData = data;
    }

    public void SaveToCloud()
    {
        PlayGames.WriteSavedGame(SaveData);

        // SaveEnd is scheduled through Invoke with zero delay rather than called directly.
        Invoke("SaveEnd", 0f);
    }

    // 저장 완료 후 옵션팝업 안내 레이블 숨기기
    void SaveEnd()
    {
        // The option popup may already be gone, so it is checked before its label is updated.
        if (OptionPopup.Instance != null)
            OptionPopup.Instance.ActiveLabel();
    }

    public void LoadFromCloud()
    {
        byte[] data = PlayGames.ReadSavedGame();

        // The label is updated even when nothing was read; a null save is simply not loaded.
        OptionPopup.Instance.ActiveLabel();

        if (data != null)
            DataManager.Instance.DriveLoadData(data);
    }
    #endregion
}
