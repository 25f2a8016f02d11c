/*
 * A black hole a shield opens in a versus match: where it is, how far and fast it pulls or pushes,
 * how long it lasts and whose it is.
 */
using UnityEngine;

public class BlackHole
{
	public float x;
	public float z;
	public float radius;
	public int speed;
	public Player owner;
	public float BlackHoleDuringTime;
	public bool isAttract;
}
