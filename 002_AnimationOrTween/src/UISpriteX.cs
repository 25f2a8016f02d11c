public class UISpriteX
{
}
