/*
 * Serializable social player entry holding a friend type, a long id and a twitter name.
 */
using System;

[Serializable]
public struct SocialPlayerData
{
	public FriendType type;

	public long id;

	public string twitterName;
}
