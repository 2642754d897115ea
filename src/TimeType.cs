/// <summary>
/// Timer kinds; UIManager passes GetBuff to CFTimeSc.StartCoolTime for the ad buff.
/// </summary>
public enum TimeType
{
    GetBuff,
    GetResult,
}
