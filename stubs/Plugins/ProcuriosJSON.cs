// Stands in for Procurios.Public.JSON, the JSON plug-in whose callers read Hashtable, ArrayList,
// double (every number), string, bool and null. It reads and writes through the MiniJSON stand-in
// (MiniJSON.cs) and only changes the container and number types to the ones these callers cast to.
using System.Collections;
using System.Collections.Generic;

namespace Procurios.Public
{
    public class JSON
    {
        /// <summary>
        /// Gives a Hashtable, an ArrayList, a double, a string, a bool or null; null also for text
        /// that is not JSON.
        /// </summary>
        public static object JsonDecode(string json)
        {
            return ToProcurios(global::MiniJSON.Json.Deserialize(json));
        }

        /// <summary>
        /// Writes a Hashtable/IDictionary, ArrayList/IList, string, number, bool or null as JSON text.
        /// </summary>
        public static string JsonEncode(object json)
        {
            return global::MiniJSON.Json.Serialize(json);
        }

        private static object ToProcurios(object value)
        {
            Dictionary<string, object> table = value as Dictionary<string, object>;
            if (table != null)
            {
                Hashtable result = new Hashtable();
                foreach (KeyValuePair<string, object> pair in table)
                    result[pair.Key] = ToProcurios(pair.Value);
                return result;
            }

            List<object> array = value as List<object>;
            if (array != null)
            {
                ArrayList result = new ArrayList(array.Count);
                foreach (object item in array)
                    result.Add(ToProcurios(item));
                return result;
            }

            if (value is long)
                return (double)(long)value;

            return value;
        }
    }
}
