/*
 * Keeps a server clock: SetDate stores a parsed "yyyyMMddHHmmss" time together with the current
 * realtimeSinceStartup, and GetNow adds the real seconds elapsed since then. E.g. set at realtime
 * 10.0 and read at 70.5, it returns the stored time plus 60.5 seconds. An empty string stands for
 * local time, and ParseExact throws on text in any other format.
 */
using UnityEngine;
using System;

public static class ServerDate {
	// 날자의 포멧으로 단순 14자리의 숫자로 구성되기 때문에 이 포멧을 사용하면 된다.
	private static DateTime serverDateTime;
	private static float initPlaySec = 0.0f;
	private const string DateFormat = "yyyyMMddHHmmss";

	public static string GetDateFormat() {
		return DateFormat;
	}
	public static DateTime GetDate(string date ="") {
		if (date == string.Empty) {
			date = DateTime.Now.ToString (DateFormat);
		}
		return 	DateTime.ParseExact(date, DateFormat, null);
	}

	public static void SetDate(string date = "") {
		if (date == string.Empty) {
			date = DateTime.Now.ToString (DateFormat);
		}
		serverDateTime = DateTime.ParseExact (date, DateFormat, null);
		initPlaySec = Time.realtimeSinceStartup;
	}

	public static DateTime GetNow() {
		float secs = (Time.realtimeSinceStartup - initPlaySec);
		DateTime date = serverDateTime.AddSeconds(secs);
		return date;
	}

	public static string GetNowToString() {
		float secs = (Time.realtimeSinceStartup - initPlaySec);
		return serverDateTime.AddSeconds(secs).ToString(DateFormat);
	}

	/// <summary>
	/// Positive when diff lies after GetNow().
	/// </summary>
	public static TimeSpan GetLeftTime(string diff) {
		DateTime date = GetNow();
		DateTime stamp = DateTime.ParseExact(diff, DateFormat, null);
		return stamp.Subtract(date);
	}
}
