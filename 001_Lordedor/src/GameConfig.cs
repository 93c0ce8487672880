/*
 * Holds string settings in a public dictionary; GetValue throws KeyNotFoundException for missing
 * keys.
 */
using System.Collections.Generic;

public class GameConfig
{
	public GameConfig()
	{ }

	public Dictionary<string, string> keyvalue = new Dictionary<string, string>();

	public string GetValue(string key)
	{
		return keyvalue[key];
	}
}
