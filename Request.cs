/*
 * Base of every packet the client sends to the game server: the packet id and the body that
 * NetworkManager frames and writes to the socket.
 */
using UnityEngine;

public class Request
{
	public short requestID;

	public Request()
	{
	}

	public virtual BytesBuffer GetBody()
	{
		return new BytesBuffer(0);
	}
}
