/*
 * Base for special skills, whose Loop and OnInactive do nothing unless overridden.
 */
using UnityEngine;

public class PlayerSpecialSkill
{
    public virtual void Loop()
    {

    }

	public virtual void OnInactive()
    {

    }
}
