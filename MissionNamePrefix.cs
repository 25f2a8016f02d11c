/// <summary>
/// Holds static, reassignable name prefixes for mission objects. No value is a prefix of another,
/// so a name can start with at most one of them. Keep that true when adding entries, since the
/// Mission_Action_ family shares a common start.
/// </summary>
public class MissionNamePrefix
{
    public MissionNamePrefix()
    {
    }

    // P4-Task-Name-Model
    public static string DESTINATION = "Mission_Destination_"; // 目的地
    public static string ENEMY_AREA = "Enemy_Area_"; // 划定區域，讓敵人進入，然後判斷存活數量，直到清除為止
    public static string ENEMY_BASE = "Enemy_Base_"; // 護衛基地，抵擋敵方進攻，確保零傷亡
    public static string POWER_CHARGER = "Power_Charger_"; // 充電器
    public static string BOMB = "Bomb_"; //拆除炸彈
    public static string DESTRUCTIBLE = "Destructible_item_"; // 破壞型物件，如炸彈，武新耐久度
    public static string PROTECTED_TIME = "Protected_Item_"; // 保護型物件(時間)，時間內不被破壞
    public static string ACTION_PICKUP = "Mission_Action_Pickup_"; // Action 拾取型態
    public static string ACTION_OBJECT = "Mission_Action_Object_"; // Action 物件增減
    public static string ACTION_VFX = "Mission_Action_VFX_"; // Action 特效型態
    public static string ACTION_CAMERA = "Mission_Action_Camera_";
    public static string ACTION_BOSS = "Mission_Action_Boss_";
    public static string ACTION_ROUTEENEMY = "Mission_Action_Enemy_Route_";

}
