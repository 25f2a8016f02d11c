/*
 * The TCP link to the game server. Every packet is framed as a short packet id, an int body length
 * and the body, big-endian as BytesBuffer writes them. Requests go out through the SendPacketCache
 * in the order they were sent. The socket's thread cuts the received bytes into packets and queues
 * them in the ReceivedPacketCache; ProcessReceivedPackets, called from the game loop, creates the
 * Response for each packet id and lets it read and apply the body there. While a level loads the
 * packets wait for the loaded scene, whose world they belong to.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class NetworkManager
{
	public const int HEADER_LENGTH = 6;

	public TcpClient conn;
	protected NetworkStream mStream;
	protected bool mConnected;
	protected byte[] mPending = new byte[0];
	protected ReceivedPacketCache mReceivedPacketCache = new ReceivedPacketCache();
	protected SendPacketCache mSendPacketCache = new SendPacketCache();

	public NetworkManager(string ip, int port)
	{
		try
		{
			conn = new TcpClient();
			conn.NoDelay = true;
			conn.Connect(ip, port);
			mStream = conn.GetStream();
			mConnected = true;
			Thread thread = new Thread(ReceiveLoop);
			thread.IsBackground = true;
			thread.Start();
		}
		catch (Exception e)
		{
			Debug.Log("can't connect to the game server " + ip + ":" + port + " " + e.Message);
			conn = null;
		}
	}

	public bool IsConnected()
	{
		return conn != null && mConnected;
	}

	public void CloseConnection()
	{
		mConnected = false;
		if (conn != null)
		{
			conn.Close();
			conn = null;
		}
		mReceivedPacketCache.Clear();
		mSendPacketCache.Clear();
	}

	public void SendRequest(Request request)
	{
		mSendPacketCache.AddPacket(request);
		lock (mSendPacketCache)
		{
			while (!mSendPacketCache.isEmpty())
			{
				Request next = mSendPacketCache.SendPacket() as Request;
				if (!IsConnected())
				{
					continue;
				}
				byte[] body = next.GetBody().GetBytes();
				BytesBuffer packet = new BytesBuffer(HEADER_LENGTH + body.Length);
				packet.AddShort(next.requestID);
				packet.AddInt(body.Length);
				packet.AddBytes(body);
				try
				{
					mStream.Write(packet.GetBytes(), 0, HEADER_LENGTH + body.Length);
				}
				catch (Exception e)
				{
					Debug.Log("send failed: " + e.Message);
					mConnected = false;
				}
			}
		}
	}

	public void ProcessReceivedPackets()
	{
		while (!mReceivedPacketCache.isEmpty() && !Application.isLoadingLevel)
		{
			BytesBuffer packet = new BytesBuffer((byte[])mReceivedPacketCache.RetrivePacket());
			short packetID = packet.ReadShort();
			byte[] body = packet.ReadBytes(packet.ReadInt());
			Response response = ResponseFactory.CreateResponse(packetID);
			if (response == null)
			{
				Debug.Log("no response for packet " + packetID);
				continue;
			}
			response.ReadData(body);
			response.ProcessLogic();
		}
	}

	protected void ReceiveLoop()
	{
		byte[] buffer = new byte[8192];
		try
		{
			NetworkStream stream = mStream;
			int count;
			while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
			{
				Unpack(buffer, count);
			}
		}
		catch (Exception)
		{
		}
		mConnected = false;
	}

	protected void Unpack(byte[] data, int count)
	{
		byte[] bytes = new byte[mPending.Length + count];
		Array.Copy(mPending, bytes, mPending.Length);
		Array.Copy(data, 0, bytes, mPending.Length, count);
		int offset = 0;
		while (bytes.Length - offset >= HEADER_LENGTH)
		{
			int length = HEADER_LENGTH + ((bytes[offset + 2] << 24) | (bytes[offset + 3] << 16) | (bytes[offset + 4] << 8) | bytes[offset + 5]);
			if (bytes.Length - offset < length)
			{
				break;
			}
			byte[] packet = new byte[length];
			Array.Copy(bytes, offset, packet, 0, length);
			mReceivedPacketCache.AddPacket(packet);
			offset += length;
		}
		mPending = new byte[bytes.Length - offset];
		Array.Copy(bytes, offset, mPending, 0, mPending.Length);
	}
}
