using System.Collections;

public partial class GalvelioConfig
{
    /// <summary>
    /// Flattens a decoded config.json value into gameConfig.keyvalue. Object keys are joined with
    /// '.', an array gives "name.count" and one entry per item as "name[i]", and every key is
    /// stored in lowercase, as GetGameConfig looks keys up. For example
    /// {"gameServers":[{"host":"h","port":1}]} gives "gameservers.count" = "1",
    /// "gameservers[0].host" = "h" and "gameservers[0].port" = "1". Leaf values are written as
    /// IsTerminal writes them; null values and other types are left out.
    /// </summary>
    private void DigestObject(GameConfig gameConfig, object obj, string prefix)
    {
        if (obj == null)
            return;

        Hashtable table = obj as Hashtable;
        if (table != null)
        {
            foreach (DictionaryEntry entry in table)
            {
                string key = entry.Key.ToString();
                DigestObject(gameConfig, entry.Value, string.IsNullOrEmpty(prefix) ? key : prefix + "." + key);
            }
            return;
        }

        ArrayList list = obj as ArrayList;
        if (list != null)
        {
            StoreConfigValue(gameConfig, prefix + ".count", list.Count.ToString());
            for (int i = 0; i < list.Count; i++)
            {
                DigestObject(gameConfig, list[i], prefix + "[" + i + "]");
            }
            return;
        }

        string value = string.Empty;
        if (IsTerminal(obj, ref value))
        {
            StoreConfigValue(gameConfig, prefix, value);
        }
    }

    private void StoreConfigValue(GameConfig gameConfig, string key, string value)
    {
        key = key.ToLower();
        gameConfig.keyvalue[key] = value;
        Log(key, value);
    }
}
