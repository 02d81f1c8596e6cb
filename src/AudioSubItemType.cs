/// <summary>
/// Two kinds of sub-item, Clip and Item, numbered zero and one.
/// </summary>
public enum AudioSubItemType
{
    Clip,
    Item,
}
