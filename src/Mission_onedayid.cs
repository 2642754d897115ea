/// <summary>
/// Mission id enum with one member, JoboxRecieveCount, pinned to 6.
/// </summary>
public enum Mission_onedayid
{
    JoboxRecieveCount = 6,
}
