/*
 * Server announcement; DailyBonusManager compares its id to detect unseen ones.
 */
using UnityEngine;

public class SwAnnouncement 
{
	private int id;
	private string announcement;
	
	public SwAnnouncement()
	{
		
	}
	
	public void ReadData(BytesBuffer bb)
	{
		id = bb.ReadInt();
		announcement = bb.ReadStringShortLength();
		// Turns literal backslash-n pairs in the server text into real line breaks.
		announcement = announcement.Replace("\\n","\n");
		Debug.Log(announcement);	
	}
	
	public int GetId()
	{
		return id;
	}
	
	public string GetAnnouncement()
	{
		return announcement;
	}	 
}
