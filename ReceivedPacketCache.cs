/// <summary>
/// Wraps a SynQueue created with 10000 as its argument: AddPacket offers a packet, RetrivePacket
/// polls one, and Clear and isEmpty pass straight through to the queue.
/// </summary>
public class ReceivedPacketCache
{

    private SynQueue synQueue = new SynQueue(10000);

    public ReceivedPacketCache()
    {
    }

    public object RetrivePacket()
    {
        return synQueue.poll();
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
