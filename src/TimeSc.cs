/*
 * Keeps the current local time in public fields, refreshed in Awake and then once per frame, so
 * readers see a value at most one frame old.
 */
using UnityEngine;


public class TimeSc : MonoBehaviour 
{
    static private TimeSc _Instance;
    public static TimeSc Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof (TimeSc)) as TimeSc;

            return _Instance;
        }
    }

    public System.DateTime DateNowTime;

    public string NowTime = string.Empty;
    public string Year = string.Empty;
    public string Month = string.Empty;
    public string Day = string.Empty;
    public string Hour = string.Empty;
    public string Minute = string.Empty;
    public string Second = string.Empty;

    void Awake()
    {
        NowTimeValue();
    }
    
    void Update()
    {
        NowTimeValue();
    }

    /// <summary>
    /// Each part is converted without padding, so 9:05 gives Hour "9" and Minute "5". NowTime uses
    /// the current culture's default date format.
    /// </summary>
    public void NowTimeValue()
    {
        DateNowTime = System.DateTime.Now;
        NowTime = DateNowTime.ToString();
        Year = DateNowTime.Year.ToString();
        Month = DateNowTime.Month.ToString();
        Day = DateNowTime.Day.ToString();
        Hour = DateNowTime.Hour.ToString();
        Minute = DateNowTime.Minute.ToString();
        Second = DateNowTime.Second.ToString();
    }
}
