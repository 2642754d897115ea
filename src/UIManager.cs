/*
 * Grants rewards for watched ads, with the instance found in the scene on first use and cached. A
 * finished coin ad adds _Gold to both the coin and the cumulative totals, saves them and calls
 * GameSceneScript.EquipCoin. A finished buff ad, when a free buff slot exists, starts the buff
 * timer and its cool time for that slot. Each reward is applied in the ad's callback, after the
 * button handler has already returned.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private static UIManager _Instance;
    public static UIManager Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof(UIManager)) as UIManager;

            return _Instance;
        }
    }

    // 광고 시청 보상 코인
    public int _Gold;

    // 광고 보고 코인 받기
    public void OnBtnUnityAds()
    {
        Advertisement.ShowRewarded(AdsFinished);
    }

    void AdsFinished(bool finished)
    {
        // An ad that did not finish grants nothing and saves nothing.
        if (!finished)
            return;

        UserData.Coin += _Gold;
        UserData.CumulativeCoin += _Gold;
        DataManager.SaveOwnBoxCount(string.Empty);
        DataManager.SaveCumulativeBoxCount(string.Empty);

        GameSceneScript.Instance.EquipCoin();
    }

    // 광고 보고 코인리 버프
    public void OnBtnUnityAds2()
    {
        Advertisement.ShowRewarded(BuffAdsFinished);
    }

    void BuffAdsFinished(bool finished)
    {
        // 비어있는 버프 슬롯 (12회 / 2시간)
        GameManager.SaveBIndex = UserData.BuffTimeList.IndexOf(UserData.CFBuffIndex());

        // IndexOf gives -1 when CFBuffIndex's value is not in BuffTimeList, so with no free slot
        // the buff is skipped and the CfTime object is hidden.
        if (finished && GameManager.SaveBIndex >= 0)
        {
            GameSceneScript.Instance.TimeEffect();
            CFTimeSc.Instance.StartTime(true);
            CFTimeSc.Instance.StartCoolTime(TimeType.GetBuff, GameManager.SaveBIndex);
        }
        else
        {
            GameSceneScript.Instance.CfTime.gameObject.SetActive(false);
        }

        // Cleared on both paths, whether or not the buff started.
        GameSceneScript.Instance.isStop = false;
    }
}
