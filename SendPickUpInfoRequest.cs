/*
 * Builds request 151, which packs a new player's id, the pickup point records and the random
 * pickup queue into one byte buffer. The constructor stores the lists and their counts, and
 * GetBody writes each count before its entries.
 */
using UnityEngine; 
using System.Collections.Generic; 

public class SendPickUpInfoRequest : Request 
{		
		protected int newPlayerId; //id нового игрока
		protected List<pickUpPointInfo> pickUpInfoList;//список информации
		/// <summary>
		/// Kept as a byte because it is written as one count byte ahead of the records.
		/// </summary>
		protected byte listSize;//размер списка информации
		protected List<byte> randomPickUpQueue;//список id point-ов, в которых рандомные пикапы
		protected byte queueSize;//размер рандомной очереди
	 
	   // запрос отправляется мастеру, чтобы он отправил новому пользователю информацию о пикапах
		public SendPickUpInfoRequest(List<pickUpPointInfo> pickUpInfoList, List<byte> randomPickUpQueue, int newPlayerId)
		{
			requestID = 151; 
			this.newPlayerId = newPlayerId;
			this.pickUpInfoList = pickUpInfoList; 
			listSize = (byte) pickUpInfoList.Count;
			this.randomPickUpQueue = randomPickUpQueue;
			queueSize = (byte) randomPickUpQueue.Count;
		}


		public override BytesBuffer GetBody() 
		{
			BytesBuffer bytesBuffer = null;
			// The size allows 4 bytes per record (two bytes and a short), one per queue id, two
			// count bytes and four for the id; for example, 3 records and 2 ids give 12+2+2+4=20.
			bytesBuffer = new BytesBuffer (listSize*4+queueSize+2+4);
			bytesBuffer.AddInt (newPlayerId);
			bytesBuffer.AddByte (listSize); //сначала добавляем размер списка
			foreach(pickUpPointInfo info in pickUpInfoList) //добавляем всю информацию
			{
				bytesBuffer.AddByte (info.idInOnline);
				bytesBuffer.AddByte(info.pickUpInfoId);
				bytesBuffer.AddShort (info.itemId); 
			}
			bytesBuffer.AddByte (queueSize); //затем добавляем размер очереди
			foreach(byte id in randomPickUpQueue) //добавляем всю информацию
			{
				bytesBuffer.AddByte (id);
			}

			return bytesBuffer;
		}
	 

};
