// A void companion as the stand-in void server keeps it, written as the game's SwVoidResponseData reads it.
public class WebVoid
{
    public int Id;
    public byte Type, Level = 1;
    public short[] Skills;
    public byte[] AttributeIds;
    public short[] AttributeValues;

    public void Write(ServerBuffer b)
    {
        b.Int(Id).Byte(Type).Byte(Level).Byte(Skills.Length);
        foreach (short s in Skills) b.Short(s);
        b.Byte(AttributeIds.Length);
        for (int i = 0; i < AttributeIds.Length; i++) b.Byte(AttributeIds[i]).Short(AttributeValues[i]);
    }
}
