public class UIControl
{
}
