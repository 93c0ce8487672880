/*
 * Decides whether the running app meets a minimum version read from game config: CheckAppVersion
 * reads both strings, IsMineIsOld compares them segment by segment, and Check returns that result
 * unchanged.
 */
using System;
using DrareVo.Common;

/////Market 검수용 Galvelio Tool 버전 체크 루틴
public class MarketAppInfo : object
{
	public static bool Check()
	{
		if(MarketAppInfo.CheckAppVersion() == true)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true only when mine is lower at the first differing dot-separated segment; for
	/// example, "1.2" against "1.10" gives 1 = 1, then 2 &lt; 10, so true, while equal versions
	/// give false.
	/// </summary>
	public static bool IsMineIsOld(string mine, string read)
	{
		if(String.IsNullOrEmpty(mine) == true || String.IsNullOrEmpty(read) == true)
		{
			return false;
		}
		string[] mine_versions = mine.Split(new char[]{'.'});
		string[] read_versions = read.Split(new char[]{'.'});
		int l;
		if(mine_versions.Length > read_versions.Length)
		{
			l = mine_versions.Length;
		}
		else
		{
			l = read_versions.Length;
		}
		for(int i = 0; i < l; i++)
		{
			try
			{
				// Missing segments count as zero, so "1.2" and "1.2.0" compare equal.
				string mine_version = (i < mine_versions.Length) ? mine_versions[i] : "0";
				string read_version = (i < read_versions.Length) ? read_versions[i] : "0";
				if(String.IsNullOrEmpty(mine_version) == true || String.IsNullOrEmpty(read_version) == true)
				{
					continue;
				}
				if(int.Parse(mine_version) > int.Parse(read_version))
				{
					return false;
				}
				if(int.Parse(mine_version) == int.Parse(read_version))
				{
					continue;
				}
				return true;
			}
			catch(FormatException )
			{
				// A non-numeric segment makes the result "not old", so CheckAppVersion then
				// passes.
				return false;
			}
		}
		return false;
	}

	public static bool CheckAppVersion()
	{
		string min_version = NmSingleton<GalvelioConfig>.Instance.GetGameConfig("app_info.min_req_version");
		string my_version = GalvelioPlugin.GetAppVersion();
		if(MarketAppInfo.IsMineIsOld(my_version, min_version) == false)
		{
			return true;
		}
		return false;
	}
}
