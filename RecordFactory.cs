/*
 * Maps a save-format version string to the object that handles that format. CreateRecord checks
 * the version against each Record class's mVersion in turn and builds the matching class around
 * the given UserState. CreateAchievementRecord accepts the same set of versions but builds
 * AchievementRec100 for every one of them.
 */
using UnityEngine;
using System;

public class RecordFactory {
	// Factory method
	public static IRecordset CreateRecord( string version, UserState userState )
	{
		IRecordset ret = null;
		// Calling Equals on the argument means a null version throws rather than falling through.
		if ( version.Equals( Record100.mVersion ) )
		{
			ret = new Record100( userState );
		}
		else if ( version.Equals( Record101.mVersion ) )
		{
			ret = new Record101( userState );
		}
		else if ( version.Equals( Record102.mVersion ) )
		{
			ret = new Record102( userState );
		}
		else if ( version.Equals( Record103.mVersion ) )
		{
			ret = new Record103( userState );
		}
		else if ( version.Equals( Record104.mVersion ) )
		{
			ret = new Record104( userState );
		}
		else if ( version.Equals( Record110.mVersion ) )
		{
			ret = new Record110( userState );
		}
		else if ( version.Equals( Record111.mVersion ) )
		{
			ret = new Record111( userState );
		}
		else if ( version.Equals( Record112.mVersion ) )
		{
			ret = new Record112( userState );
		}
		else if ( version.Equals( Record113.mVersion ) )
		{
			ret = new Record113( userState );
		}
		else if ( version.Equals( Record120.mVersion ) )
		{
			ret = new Record120( userState );
		}
		// An unrecognised version leaves ret null, so callers must check the result before using
		// it.
		return ret;
	}



	// Factory method
	public static IRecordPart CreateAchievementRecord( string version, AchievementState state )
	{
		// Listing each version here keeps the accepted set identical to CreateRecord; any other
		// version returns null.
		IRecordPart ret = null;
		if ( version.Equals( Record100.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record101.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record102.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record103.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record104.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record110.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record111.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record112.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record113.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		else if ( version.Equals( Record120.mVersion ) )
		{
			ret = new AchievementRec100( state );
		}
		return ret;
	}
}
