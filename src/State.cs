/// <summary>
/// Three item states, implicitly numbered 0 to 2 in declaration order.
/// </summary>
public enum State
{
    Base_GetItem,
    Select_GetItem,
    Select_StoreItem,
}
