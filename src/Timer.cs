/*
 * Countdown kept in static state: StartTimer fixes an end time in whole seconds, and Update sets
 * timerStopped once no time remains.
 */
using System;
using UnityEngine;

public class Timer : MonoBehaviour
{
	Timer timer;
	private static bool startTimer=false;
	public static bool timerStopped=false;
	public static int countDownTime;
	static int startTime;
	static int restSeconds;
	void Start ()
	{

	}
	
	void Update ()
	{
		if(startTimer)
		{
		    // Convert.ToInt32 rounds to the nearest second: StartTimer(30) at 10.4 s gives end
		    // time 40, and at 39.6 s the remainder is already 0.
		    restSeconds = startTime - Convert.ToInt32(Time.time);
 			// timerStopped is cleared again by StartTimer.
 			if(restSeconds<=0)
 			{
				timerStopped = true;
	 		    startTimer = false;
 			}
		}
	}  

 	public static void StartTimer(int countDownTime)
	{
		startTime = Convert.ToInt32(Time.time) + countDownTime;
		startTimer = true;
		timerStopped = false;
	}
}
