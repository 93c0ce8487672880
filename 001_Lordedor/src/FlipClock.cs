/*
 * Drives a three-part hours, minutes and seconds flip display. SetTargetTime only stores a time,
 * and Start or OnEnable push the stored values into the three FlipDigit components and set up the
 * main tick digit. That digit then counts on its own every tick seconds, up or down as variation
 * says, carrying into the digits it is chained to. Stored values appear only on the next Start or
 * OnEnable, so call SetTargetTime before the object is enabled.
 */
using System;
using UnityEngine;

public class FlipClock : MonoBehaviour
{
	public FlipDigit seconds;
	
	public FlipDigit minutes;
	
	public FlipDigit hours;
	
	public FlipDigit mainTickDigit;
	
	public ClockVariation variation = ClockVariation.Decrease;
	
	public float tick;
	
	/// <summary>
	/// Passed on only in Decrease mode; it makes the tick digit stop and notify ZeroCallTarget once
	/// the whole chain reads zero.
	/// </summary>
	public bool useStopZero;
	
	/// <summary>
	/// Receives a message named by ZeroCallFuncName when the countdown reaches zero; null sends
	/// nothing.
	/// </summary>
	public GameObject ZeroCallTarget;
	
	public string ZeroCallFuncName = string.Empty;
	
	private int secondsValue;
	
	private int minutesValue;
	
	private int hoursValue;
	
	public enum ClockVariation
	{
		Increase,
		Decrease
	}
	
	public FlipClock()
	{
	}
	
	private void Start()
	{
		if (variation == ClockVariation.Decrease)
		{
			seconds.Digit = secondsValue;
			minutes.Digit = minutesValue;
			hours.Digit = hoursValue;
			if (mainTickDigit != null)
			{
				mainTickDigit.IsMainTickDigit = true;
				// Setting Tick restarts the digit's tick coroutine; a tick of 0 or less leaves it
				// stopped.
				mainTickDigit.Tick = tick;
				mainTickDigit.Variation = FlipDigit.DigitVariation.Decrease;
				mainTickDigit.UseStopRemainTimeZero = useStopZero;
			}
		}
		else
		{
			seconds.Digit = secondsValue;
			minutes.Digit = minutesValue;
			hours.Digit = hoursValue;
			if (mainTickDigit != null)
			{
				mainTickDigit.IsMainTickDigit = true;
				mainTickDigit.Tick = tick;
				mainTickDigit.Variation = FlipDigit.DigitVariation.Increase;
			}
		}
	}
	
	private void OnEnable()
	{
		if (variation == ClockVariation.Decrease)
		{
			seconds.Digit = secondsValue;
			minutes.Digit = minutesValue;
			hours.Digit = hoursValue;
			if (mainTickDigit != null)
			{
				mainTickDigit.IsMainTickDigit = true;
				mainTickDigit.Tick = tick;
				mainTickDigit.Variation = FlipDigit.DigitVariation.Decrease;
				mainTickDigit.UseStopRemainTimeZero = useStopZero;
			}
		}
		else
		{
			seconds.Digit = secondsValue;
			minutes.Digit = minutesValue;
			hours.Digit = hoursValue;
			if (mainTickDigit != null)
			{
				mainTickDigit.IsMainTickDigit = true;
				mainTickDigit.Tick = tick;
				mainTickDigit.Variation = FlipDigit.DigitVariation.Increase;
			}
		}
	}
	
	private void Update()
	{
	}
	
	public void SetTargetTime(TimeSpan remainTime)
	{
		// One day or more is clamped to 23:59:59, since there is no day digit; e.g. 1 day 2 hours
		// shows 23:59:59, while 1:02:03 gives hours 1, minutes 2, seconds 3.
		if (remainTime.TotalSeconds < 86400.0)
		{
			this.secondsValue = remainTime.Seconds;
			this.minutesValue = remainTime.Minutes;
			this.hoursValue = remainTime.Hours;
		}
		else
		{
			this.secondsValue = 59;
			this.minutesValue = 59;
			this.hoursValue = 23;
		}
	}
}
