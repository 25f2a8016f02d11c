/*
 * Empty base class; subclasses hold a last trigger time or a count.
 */
using UnityEngine;

//Data for comparing, derived
public class BaseCompareData {

}

public class CDCompareDate : BaseCompareData {

	public float LastTriggerTime = -1000000.0f;

}
public class PerKillCompareDate : BaseCompareData {

    public int Times = 1;
}
