/// <summary>
/// Buffers outgoing packets in a SynQueue sized 10000: AddPacket enqueues with offer, SendPacket
/// removes the next packet with poll and returns it, Clear empties it, isEmpty reports whether
/// anything waits.
/// </summary>
public class SendPacketCache
{
    public SynQueue synQueue = new SynQueue(10000);

    public SendPacketCache()
    {
    }

    public object SendPacket()
    {
        object p = synQueue.poll();
        if (synQueue.getDelta() > 50)
        {
        }
        Request req = p as Request;

        return p;
    }

    public void AddPacket(object p)
    {
        synQueue.offer(p);
    }

    public void Clear()
    {
        if (synQueue != null)
        {
            synQueue.clear();
        }
    }

    public bool isEmpty()
    {
        return synQueue.isEmpty();
    }
}
