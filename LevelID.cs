/// <summary>
/// Orders levels by difficulty, then stage, then sub-stage; IsBefore returns true for an identical
/// level too, because equal sub-stages pass the &lt;= test.
/// </summary>
public struct LevelID
{
	public EDifficultMode Difficult;
	public byte StageID;
	public byte SubStageID;

	public bool IsBefore( LevelID levelID )
	{
		if( Difficult < levelID.Difficult )
		{
			return true;			
		}
		
		if ( Difficult == levelID.Difficult )
		{
			if ( StageID < levelID.StageID )
			{
				return true;
			}
			else if ( StageID == levelID.StageID )
			{
				if ( SubStageID <= levelID.SubStageID )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		return false;
	}
}
