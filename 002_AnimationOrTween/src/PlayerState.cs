/*
 * Base for player states, adding NextState, a per-frame step given the player and the frame time.
 */
using UnityEngine;

public abstract class PlayerState : GameUnitState
{
	public abstract void NextState(Player player, float deltaTime);
}
