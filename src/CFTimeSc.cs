using UnityEngine;
using System.Collections;

public class CFTimeSc : MonoBehaviour
{
    static private CFTimeSc _Instance;
    public static CFTimeSc Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof (CFTimeSc)) as CFTimeSc;

            return _Instance;
        }
    }

    bool isBuffCount;
    bool isResultCount;

    // true: the coin buff cool time (GBuffCool), false: the result button's (GResultCool), both up to GameManager.CfTime.
    public void StartTime(bool isBuff)
    {
        if (isBuff)
            isBuffCount = true;
        else
            isResultCount = true;
    }

    // TimeType.GetBuff: BuffTimeList, TimeType.GetResult: ResultTimeList; the slot is used for 7200 s.
    public void StartCoolTime(TimeType list, int index)
    {
        StartCoroutine(CoolTime(list, index));
    }

    void Update()
    {
        UserData.GCool.GBuffCool = CountTime(UserData.GCool.GBuffCool, ref isBuffCount);
        UserData.GCool.GResultCool = CountTime(UserData.GCool.GResultCool, ref isResultCount);
    }

    // A value at or over CfTime is finished: the result popups also set it to CfTime when their gauge runs out.
    float CountTime(float cool, ref bool isCount)
    {
        if (cool >= GameManager.CfTime)
        {
            isCount = false;
            return 0;
        }
        return isCount ? cool + Time.deltaTime : cool;
    }

    IEnumerator CoolTime(TimeType list, int index)
    {
        while (Slot(list, index).ClickCool < 7200f)
        {
            Slot(list, index).ClickCool += Time.deltaTime;
            yield return null;
        }
        Slot(list, index).ClickCool = 0;
    }

    UserData.SaveTime Slot(TimeType list, int index)
    {
        return list == TimeType.GetBuff ? UserData.BuffTimeList[index] : UserData.ResultTimeList[index];
    }
}
