/*
 * Interval timer driven by Time.time. It remembers the last time it fired and reports ready once
 * more than the interval has passed since then. SetTimer or Do arms it, Pause disarms it until the
 * next Do, and Ready2 combines the check with restarting the count.
 */
using UnityEngine;




public class TimerInfo{
	public float lastDoTime;
	public float interval;
}





public class Timer {
	public string Name{get;set;}
	protected TimerInfo info = new TimerInfo();
	protected bool start = false;
	
	
	
	
	public Timer(){}
	
	
	public Timer(float interval){
		SetTimer(interval, false);
	}
	
	
	public Timer(float interval, bool readyAtStart){
		SetTimer(interval, readyAtStart);
	}
	
	
	public void SetTimer(float interval, bool readyAtStart = false){
		if ( readyAtStart ){
			// Puts the last fire time far in the past, so the first Ready call already succeeds.
			info.lastDoTime = -9999f;	
		}else{
			info.lastDoTime = Time.time;	
		}
		info.interval = interval;	
		start = true;
	}
	
	
	
	public void Do(){
		info.lastDoTime = Time.time;	
		start = true;
	}
	
	// Timer.Ready() basically asks this:  
	// "if my whole timer starts from 0 to my interval value, have I finish the time
	// though it  does not exactly count 0++ to as significant as higher language
	// but the point is when you ask Timer "are you ready?", instance of Timer will
	// answer "if and only if from the lastTimeYouDo() to currentTime, whether that
	// period is longer than your interval"
	public bool Ready(){
		// The comparison is strict: with interval 3 and Do at time 10, Ready is false at exactly
		// 13 and true just after.
		if (start && (Time.time - info.lastDoTime)>info.interval){
			return true;	
		}
		return false;
	}
	
	
	
	
	
	// For some case you want timer to wait to its next interval.
	// Say you want to spawn enemy every n secs, without Pause()
	// Timer would count too fast compared to the animation.
	// So Pause() operates as the timer stops regardless of the interval value
	// if you want the timer t continue operating, just call Do() to start again.
	public void Pause(){
		info.lastDoTime = Time.time;
		start= false;
	}
	
	
	
	// This will check whether we are ready and if true, we do and return true.  As
	// a convenience for times when you want to do something like spawn enemy and
	// immediately start the timer agian
	public bool Ready2(){
		if (start){
			// Do restarts the count from the moment of the check, not from the due time, so a late
			// check pushes the following fire back by the same amount.
			bool readyAgain = (Time.time - info.lastDoTime)>info.interval;
			if ( readyAgain ){
				Do ();	
			}
			return readyAgain;
		}
		return false;
	}
	
	
	
	
	
	public float GetInterval(){
		return info.interval;
		
	}
	
	public float GetTimeSpan(){
		if (start){
			// Elapsed time capped at the interval: with interval 3 and Do at 10, this reads 2 at
			// time 12 and 3 from 13 on.
			return Mathf.Min(Time.time - info.lastDoTime,info.interval);	
		}
		return 0f;
	}
}
