/*
 * Converts server milliseconds, counted from the Unix epoch plus eight hours, to a DateTime at
 * 10000 ticks per millisecond.
 */
using System;

public class TimeUtil
{
	public TimeUtil ()
	{
	}

	
	public static DateTime ConvertServerTicksToLocalTime(long serverTicks)
	{
		DateTime time = new DateTime(1970, 1, 1,  8, 0, 0, new System.Globalization.CultureInfo("en-US", false).Calendar);
		long epochTicks = time.Ticks;
		
		return new DateTime(serverTicks*10000 + epochTicks);
	}
}
