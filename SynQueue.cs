/*
 * A bounded queue shared between the socket's thread and the game loop. offer refuses a packet
 * once the capacity is reached; getDelta is the number of packets waiting.
 */
using System.Collections.Generic;

public class SynQueue
{
	protected Queue<object> mQueue = new Queue<object>();
	protected int mCapacity;

	public SynQueue(int capacity)
	{
		mCapacity = capacity;
	}

	public bool offer(object p)
	{
		lock (mQueue)
		{
			if (mQueue.Count >= mCapacity)
			{
				return false;
			}
			mQueue.Enqueue(p);
			return true;
		}
	}

	public object poll()
	{
		lock (mQueue)
		{
			return mQueue.Count > 0 ? mQueue.Dequeue() : null;
		}
	}

	public bool isEmpty()
	{
		lock (mQueue)
		{
			return mQueue.Count == 0;
		}
	}

	public void clear()
	{
		lock (mQueue)
		{
			mQueue.Clear();
		}
	}

	public int getDelta()
	{
		lock (mQueue)
		{
			return mQueue.Count;
		}
	}
}
