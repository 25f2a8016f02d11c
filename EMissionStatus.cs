/*
 * Defines completion states zero to two, from UMCOMPLETED through HALF_COMPLETED to COMPLETED.
 */
using UnityEngine;

public enum EMissionStatus{
	UMCOMPLETED = 0,
	HALF_COMPLETED,
	COMPLETED
}
