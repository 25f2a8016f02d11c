/// <summary>
/// Seven customization slots, Head through Item, valued zero to six in order.
/// </summary>
public enum CustomizeItemType
{
    Head,
    Body,
    Arm,
    Foot,
    Bag,
    Weapon,
    Item,
}
