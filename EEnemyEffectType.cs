public enum EEnemyEffectType
{
    YAN = 0,        
    GRAVE_ROCK1,    // 墓碑的冒出来动作2
    GRAVE_SMOKE,    // 墓碑的冒出来动作3
    GRAVE_GROUND,   // 墓碑的冒出来动作4
    GRAVE_ROCK2,    // 墓碑的冒出来动作5

    NUM,
}
