/*
 * Scene singleton, found and cached on first Instance access. It passes a local notification's
 * title, subtitle, body and delay in seconds to LocalNotifications.Schedule.
 */
using UnityEngine;

public class ClientAlarm : MonoBehaviour
{
    private static ClientAlarm _Instance;
    public static ClientAlarm Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof(ClientAlarm)) as ClientAlarm;

            return _Instance;
        }
    }

    // 로컬 푸시 알림 예약 (seconds 초 후)
    public void SetClientAlarm(string title, string subtitle, string text, int seconds)
    {
        LocalNotifications.Schedule(title, subtitle, text, seconds);
    }
}
