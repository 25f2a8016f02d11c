public class MessageBaseData
{
}
