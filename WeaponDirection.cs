/// <summary>
/// Holds one shared, static table of WeaponAdjuster presets, read by array index. The initializer
/// creates 33 entries, so valid indices run from 0 to 32 and any other index throws
/// IndexOutOfRangeException. Entries use either a two-argument or a six-argument constructor;
/// indices 13 and 25 use (0f, 0f), and 12, 23 and 26 share the (2.5f, 2.5f, 0.1f, -0.1f, -0.1f,
/// 0.8f) preset. Each entry comes from its own new expression, so entries with equal arguments are
/// still separate, while the array reference is not readonly and is shared by every reader.
/// </summary>
public class WeaponDirection
{
    /// <summary>
    /// The class has no instance members, so an instance carries nothing, and all access goes
    /// through the static adjusters field.
    /// </summary>
    public WeaponDirection()
    {
    }

    // Z405 pitch predict
    //                     0           1           2           3           4           5           6           7           8           9           10          11          12          13          14          15          16          17          18          19          20          21          22          23          24          25          26          27          28          29          30          31  
    public static WeaponAdjuster[] adjusters = {new WeaponAdjuster(   1.5f,       1.2f   ), new WeaponAdjuster(     1.2f, 1f, 10f, 12f, 8f,      0.58f ), new WeaponAdjuster( 1.5f, 1.5f,      10f, 10f, 3f,  0.62f       ), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f      ), new WeaponAdjuster( 1.5f, 1.2f ), new WeaponAdjuster( 1.2f, 1f ), new WeaponAdjuster( 1.8f, 1.5f,      10f, 12f, 14f, 0.7f),  new WeaponAdjuster( 1.5f,       1.2f   ), new WeaponAdjuster(1.5f,1.5f,10f,10f,3f,  0.62f  ), new WeaponAdjuster( 1.5f,       1.2f   ), new WeaponAdjuster( 1.5f,       1.2f   ), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f  ), new WeaponAdjuster( 2.5f, 2.5f, 0.1f, -0.1f, -0.1f, 0.8f  ), new WeaponAdjuster( 0f, 0f      ), new WeaponAdjuster(     1.2f, 1f, 10f, 12f, 8f,      0.58f ), new WeaponAdjuster( 1.5f, 1.5f,      10f, 10f, 3f,  0.62f       ), new WeaponAdjuster( 1.5f, 1.5f,      10f, 10f, 3f,  0.62f       ), new WeaponAdjuster( 1.5f, 1.2f ), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f ), new WeaponAdjuster( 1.5f, 1.2f ), new WeaponAdjuster(1.5f,1.5f,10f,10f,3f,  0.62f  ), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f ), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f ), new WeaponAdjuster( 2.5f, 2.5f, 0.1f, -0.1f, -0.1f, 0.8f  ), new WeaponAdjuster( 1.5f, 1.2f      ), new WeaponAdjuster( 0f, 0f      ), new WeaponAdjuster( 2.5f, 2.5f, 0.1f, -0.1f, -0.1f, 0.8f  )           ,new WeaponAdjuster( 1.5f,1.5f, 10f,10f,3f, 0.62f  ), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f ), new WeaponAdjuster( 1.8f, 1.5f, 10f, 12f, 14f, 0.7f), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f ), new WeaponAdjuster( 1.2f, 1f       ), new WeaponAdjuster( 1.2f, 1f, 10f, 12f, 8f, 0.58f ) };

}
