// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1):
// what the web contents handlers share (reply format, request fields, dates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server
{
    /// <summary>
    /// The web contents reply: {"status":"OK","code":0,"body":{...}}, or {"status":"ERROR",
    /// "code":N,"body":{}} which the client turns into the popup of code N (SequenceContents).
    /// Numbers are written as JSON integers, which the client reads as long.
    /// </summary>
    public static class ContentsReply
    {
        public const string DateFormat = "yyyyMMddHHmmss";

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Ok(JsonObject body)
        {
            JsonObject reply = new JsonObject();
            reply["status"] = "OK";
            reply["code"] = 0;
            reply["body"] = body ?? new JsonObject();
            return reply.ToJsonString(options);
        }

        public static string Error(int code)
        {
            JsonObject reply = new JsonObject();
            reply["status"] = "ERROR";
            reply["code"] = code;
            reply["body"] = new JsonObject();
            return reply.ToJsonString(options);
        }

        public static string Json(JsonNode node)
        {
            return node.ToJsonString(options);
        }

        /// <summary>
        /// 14 digits, yyyyMMddHHmmss, as the client's ServerDate reads dates.
        /// </summary>
        public static string Date(DateTime date)
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        public static long DateNumber(DateTime date)
        {
            return long.Parse(Date(date), CultureInfo.InvariantCulture);
        }

        public static string YesNo(bool value)
        {
            return value ? "Y" : "N";
        }

        public static long Minutes(TimeSpan left)
        {
            return Math.Max(0L, (long)left.TotalMinutes);
        }
    }

    /// <summary>
    /// The fields of a contents call's JSON body (a JSON object; numbers may come as numbers or
    /// numeric text).
    /// </summary>
    public class ContentsRequest
    {
        private readonly Dictionary<string, JsonElement> fields = new Dictionary<string, JsonElement>();

        public ContentsRequest(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    if (document.RootElement.ValueKind == JsonValueKind.Object)
                    {
                        foreach (JsonProperty property in document.RootElement.EnumerateObject())
                        {
                            fields[property.Name] = property.Value.Clone();
                        }
                    }
                }
            }
            catch (JsonException)
            {
                // Not JSON: no fields.
            }
        }

        public bool Has(string name)
        {
            return fields.ContainsKey(name);
        }

        public long? Long(string name)
        {
            JsonElement value;
            if (!fields.TryGetValue(name, out value))
            {
                return null;
            }
            long number;
            if (value.ValueKind == JsonValueKind.Number)
            {
                if (value.TryGetInt64(out number))
                {
                    return number;
                }
                return (long)value.GetDouble();
            }
            if (value.ValueKind == JsonValueKind.String && long.TryParse(value.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return null;
        }

        public string Text(string name)
        {
            JsonElement value;
            if (!fields.TryGetValue(name, out value))
            {
                return null;
            }
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
        }
    }
}
