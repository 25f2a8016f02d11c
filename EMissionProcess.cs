/*
 * Defines mission progress states NORMAL, SUCCESS and FAIL, valued zero to two.
 */
using UnityEngine;

public enum EMissionProcess{
	NORMAL = 0,
	SUCCESS,
	FAIL
}
