/*
 * Three six-slot counter arrays, created fresh with each instance.
 */
using UnityEngine;

public class SwVoidAnalysisInfo 
{
	public int[] ResolveNum = new int[6];    	
	public int[] CancelNum = new int[6];       
	public int[] UpgradeNum = new int[6];       
	
	public SwVoidAnalysisInfo ()
	{
		
	}

}
