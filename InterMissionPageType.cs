/// <summary>
/// Inter-mission pages Shop, Mission and Custom; PageCount equals three.
/// </summary>
public enum InterMissionPageType
{
	Shop,
	Mission,
	Custom,
	PageCount
}
