// Stand-in for the hosted backend's SDK (namespace Parse): objects and users kept in one JSON file,
// the store, laid out as classes, then objects by objectId, then fields. Its path is the setting
// PARSE_STORE (default parse-store.json in the working folder); an absent file is an empty store.
// Every call does its work at once and hands back a completed task.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        /// <summary>
        /// Null until the object is first saved.
        /// </summary>
        public string ObjectId { get; internal set; }

        public object this[string key]
        {
            get { return fields[key]; }
            set { fields[key] = value; }
        }

        public T Get<T>(string key)
        {
            return (T)Convert.ChangeType(fields[key], typeof(T));
        }

        /// <summary>
        /// A reference to a stored object, to be saved in another object's field as a pointer.
        /// </summary>
        public static ParseObject CreateWithoutData(string className, string objectId)
        {
            return new ParseObject(className) { ObjectId = objectId };
        }

        /// <summary>
        /// Saves first the unsaved objects held in its fields (lists included), then writes its
        /// fields over the stored ones, and rewrites the store.
        /// </summary>
        public Task SaveAsync()
        {
            try
            {
                JsonObject store = Store.Load();
                Save(store);
                Store.Write(store);
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        void Save(JsonObject store)
        {
            Dictionary<string, JsonNode> values = new Dictionary<string, JsonNode>();
            foreach (KeyValuePair<string, object> field in fields)
            {
                values[field.Key] = ToJson(field.Value, store);
            }
            ObjectId ??= Guid.NewGuid().ToString("N").Substring(0, 10);
            JsonObject table = store[ClassName] as JsonObject;
            if (table == null)
            {
                store[ClassName] = table = new JsonObject();
            }
            JsonObject record = table[ObjectId] as JsonObject;
            if (record == null)
            {
                table[ObjectId] = record = new JsonObject();
            }
            foreach (KeyValuePair<string, JsonNode> value in values)
            {
                record[value.Key] = value.Value;
            }
        }

        static JsonNode ToJson(object value, JsonObject store)
        {
            switch (value)
            {
                case ParseObject pointed:
                    if (pointed.ObjectId == null)
                    {
                        pointed.Save(store);
                    }
                    return new JsonObject { ["__type"] = "Pointer", ["className"] = pointed.ClassName, ["objectId"] = pointed.ObjectId };
                case DateTime date:
                    return new JsonObject { ["__type"] = "Date", ["iso"] = date.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'") };
                case string text:
                    return JsonValue.Create(text);
                case IEnumerable list:
                    JsonArray array = new JsonArray();
                    foreach (object item in list)
                    {
                        array.Add(ToJson(item, store));
                    }
                    return array;
                default:
                    return JsonSerializer.SerializeToNode(value);
            }
        }

        /// <summary>
        /// A stored number, bool or string as a plain value; anything else stays as it was read.
        /// </summary>
        internal static object FromJson(JsonNode node)
        {
            if (node is JsonValue value)
            {
                JsonElement element = value.GetValue<JsonElement>();
                switch (element.ValueKind)
                {
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        return element.GetBoolean();
                    case JsonValueKind.Number:
                        return element.TryGetInt64(out long whole) ? whole : element.GetDouble();
                    case JsonValueKind.String:
                        return element.GetString();
                }
            }
            return node;
        }
    }

    static class Store
    {
        static string Path => Environment.GetEnvironmentVariable("PARSE_STORE") ?? "parse-store.json";

        internal static JsonObject Load()
        {
            return File.Exists(Path) ? (JsonObject)JsonNode.Parse(File.ReadAllText(Path)) : new JsonObject();
        }

        internal static void Write(JsonObject store)
        {
            File.WriteAllText(Path, store.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
