public class EnemyStateConst
{
}
