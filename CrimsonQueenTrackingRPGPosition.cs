/*
 * Holds two transform arrays set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class CrimsonQueenTrackingRPGPosition : MonoBehaviour 
{
    public Transform[] Positions;
    public Transform[] FunnelPosition;

}
