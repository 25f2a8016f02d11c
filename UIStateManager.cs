/*
 * Tracks the current UI phase and a back stack of earlier phases.
 */
using System.Collections.Generic;

public class UIStateManager
{
	private int mCurrentPhase;
	private List<int> mPhaseStack = new List<int>();

	public UIStateManager()
	{
	}

	public int GetCurrentPhase()
	{
		return mCurrentPhase;
	}

	public int GetPreviousPhase()
	{
		// With an empty stack this returns 0.
		if (mPhaseStack.Count == 0)
		{
			return 0;
		}
		return mPhaseStack[mPhaseStack.Count - 1];
	}

	/// <summary>
	/// Asking for the current phase does nothing unless bForce is set. Going back cuts the stack
	/// from the target phase's last entry, keeping the previous stack unchanged if the target is
	/// absent. Otherwise the current phase is either pushed or the stack is cleared.
	/// </summary>
	public void FrGoToPhase(int phase, bool bBack = false, bool bKeepPrevious = false, bool bForce = false)
	{
		if (phase == mCurrentPhase && !bForce)
		{
			return;
		}
		if (bBack)
		{
			int index = mPhaseStack.LastIndexOf(phase);
			if (index >= 0)
			{
				mPhaseStack.RemoveRange(index, mPhaseStack.Count - index);
			}
		}
		else if (bKeepPrevious)
		{
			mPhaseStack.Add(mCurrentPhase);
		}
		else
		{
			mPhaseStack.Clear();
		}
		mCurrentPhase = phase;
	}
}
