using SelleDor.Unity.MiniJSON;
using System;
using System.Collections;
using UnityEngine;

namespace SelleDor.Unity
{
    /// <summary>
    /// Chooses between JsonUtility and MiniJSON depending on the method and the argument type.
    /// </summary>
    public static class JSON
    {
        /// <summary>
        /// Json to Object
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            // JsonUtility needs a serializable class or struct type. It does not fill
            // dictionaries.
            return JsonUtility.FromJson(json, type);
        }

        /// <summary>
        /// Json to Object
        /// </summary>
        public static T FromJson<T>(string json)
        {
            // Uses MiniJSON, unlike the overload above. The result is a Dictionary<string,object>,
            // a List<object> or a primitive, so the cast throws if T differs.
            return (T) Json.Deserialize(json);
        }

        /// <summary>
        /// Json to Object
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite) 
        {
            JsonUtility.FromJsonOverwrite(json, objectToOverwrite);
        }

        /// <summary>
        /// Object to Json
        /// </summary>
        public static string ToJson(object obj)
        {
            // Dictionaries go to MiniJSON because JsonUtility does not serialize them.
            return obj is IDictionary ? Json.Serialize(obj) : JsonUtility.ToJson(obj);
        }

        /// <summary>
        /// Object to Json
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {   
            // prettyPrint applies only to the JsonUtility path. Dictionaries always come out
            // unindented.
            return obj is IDictionary ? Json.Serialize(obj) : JsonUtility.ToJson(obj, prettyPrint);
        }

    }
}
