/// <summary>
/// 游戏难度类型
/// </summary>
public enum EDifficultMode
{
    NORMAL,			//<<一般难度
    HEROIC,			//<<英雄难度
    DIFFICULTY_COUNT,
    ROOKIE = NORMAL,
    MASTER = HEROIC,
}
