/*
 * Holds game-wide static settings and shared scene references, and works out fever-gauge rates
 * from the player's box upgrade levels and cumulative coin compared with background unlock
 * thresholds. FeverPerValue and FeverTouchValue both count boxes at level 40, and FeverPerValue
 * and FeverBoxValue both check background thresholds against UserData.CumulativeCoin.
 */
using UnityEngine;
using System;

public class GameManager : MonoBehaviour
{
    public static string GameVer = "v0.1.2";
    public static float CfTime = 120f;
    public static float BuffTime = 20f;

    public static int MultipleValue = 5;
    public static float FeverPer = 0.0005f;
    public static int MyRoomOpenLevel = 400;

    public static int SaveRIndex;
    public static int SaveBIndex;

    public static MainScene mainScene;

    public static Popup popup;
    public static State PopupState;

    public static int SET_WIDTH = 720;
    public static int SET_HEIGHT = 1280;

    /// <summary>
    /// The bonus starts at 1, gains 1 for each box at level 40, and gains 1 for each background
    /// past index 0 whose Type is not 2 and whose BoxCount has been reached. Example: two maxed
    /// boxes and one reached background give 4, so FeverPer becomes 1/4000 = 0.00025. The rate is
    /// only recalculated while the fever bar is empty, so it stays fixed for a whole fill.
    /// </summary>
    public static float FeverPerValue()
    {
        int add = 1;
        //업그레이드(가챠머신)에 의한 보너스
        for (int i = 0; i < UserData.bLevel.Count; i++)
        {
            if (UserData.bLevel[i].BoxLevel == 40)
                add += 1;
        }
        //배경에 의한 보너스
        for (int j = 0; j < DataReader.Instance.BGDataList.Count; j++)
        {
            if (DataReader.Instance.BGDataList[j].Type != 2)
            {
                if (UserData.CumulativeCoin >= DataReader.Instance.BGDataList[j].BoxCount && j != 0)
                {
                    add += 1;
                }
            }
        }

        if (GameSceneScript.Instance.FeverBar.fillAmount == 0)
        {
            FeverPer = 1f / (1000f * add);
        }

        return FeverPer;
    }

    public static int FeverTouchValue()
    {
        int add = 1;
        //업그레이드(가챠머신)에 의한 보너스
        for (int i = 0; i < UserData.bLevel.Count; i++)
        {
            if (UserData.bLevel[i].BoxLevel == 40)
                add += 1;
        }

        return add;
    }

    /// <summary>
    /// Doubles for every background past index 0 whose BoxCount has been reached, ignoring Type.
    /// Three reached backgrounds give 1→2→4→8.
    /// </summary>
    public static int FeverBoxValue()
    {
        int add = 1;
        //배경에 의한 보너스
        for (int j = 0; j < DataReader.Instance.BGDataList.Count; j++)
        {
            if (UserData.CumulativeCoin >= DataReader.Instance.BGDataList[j].BoxCount && j != 0)
            {
                add *= 2;
            }
        }

        return add;
    }

    /// <summary>
    /// Objects without a UIWidget are left unchanged.
    /// </summary>
    public static void UISpriteSnap( GameObject go )
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if( null != widget )
        {
            widget.MakePixelPerfect();
        }
    }
}
