/// <summary>
/// Screens the menu can switch between. In MenuControl, Ingame has no window of its own.
/// </summary>
public enum MainScene
{
    Ingame,
    Collection,
    Mission,
    Shop,
    Job,
    MySpace,
    Promote,
}
