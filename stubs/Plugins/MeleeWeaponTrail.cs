// Stand-in for the melee weapon trail plug-in: holds whether the trail emits and draws nothing.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public bool Emit = true;
}
