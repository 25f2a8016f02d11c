/// <summary>
/// Names navigation area indices 0 to 4, and an area mask needs 1 &lt;&lt; value.
/// </summary>
public class NavMeshLayer
{
    public static int DEFAULT = 0 ;
    public NavMeshLayer()
    {
    }

    public static int NOT_WALKABLE = 1;
    public static int JUMP = 2;
    public static int NORMAL_GROUND = 3;
    public static int FLY_AREA = 4;
}
