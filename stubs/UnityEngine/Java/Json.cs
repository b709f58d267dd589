// Stands in for Java's org.json (JSONObject, JSONArray, JSONException), reached only through the
// Java bridge, with the members that the plug-in's wrappers call. Parsing and printing are handed on
// to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace org.json
{
    public class JSONException : Exception
    {
        public JSONException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The typed getters that JSONObject (keyed by name) and JSONArray (keyed by index) share: get*
    /// throw when the value is missing or can't be read as that type, opt* give the fallback.
    /// </summary>
    public abstract class JSONValues
    {
        public abstract object opt(object key);

        public object get(object key)
        {
            object value = opt(key);
            if (value == null)
            {
                throw new JSONException("No value for " + key);
            }
            return value;
        }

        public bool isNull(object key)
        {
            return opt(key) == null;
        }

        public bool getBoolean(object key) { return (bool)Require(key, typeof(bool)); }
        public bool optBoolean(object key) { return optBoolean(key, false); }
        public bool optBoolean(object key, bool fallback) { return (bool)(Coerce(opt(key), typeof(bool)) ?? fallback); }
        public double getDouble(object key) { return (double)Require(key, typeof(double)); }
        public double optDouble(object key) { return optDouble(key, double.NaN); }
        public double optDouble(object key, double fallback) { return (double)(Coerce(opt(key), typeof(double)) ?? fallback); }
        public int getInt(object key) { return (int)Require(key, typeof(int)); }
        public int optInt(object key) { return optInt(key, 0); }
        public int optInt(object key, int fallback) { return (int)(Coerce(opt(key), typeof(int)) ?? fallback); }
        public long getLong(object key) { return (long)Require(key, typeof(long)); }
        public long optLong(object key) { return optLong(key, 0L); }
        public long optLong(object key, long fallback) { return (long)(Coerce(opt(key), typeof(long)) ?? fallback); }
        public string getString(object key) { return (string)Require(key, typeof(string)); }
        public string optString(object key) { return optString(key, ""); }
        public string optString(object key, string fallback) { return (string)(Coerce(opt(key), typeof(string)) ?? fallback); }
        public JSONObject getJSONObject(object key) { return (JSONObject)Require(key, typeof(JSONObject)); }
        public JSONObject optJSONObject(object key) { return opt(key) as JSONObject; }
        public JSONArray getJSONArray(object key) { return (JSONArray)Require(key, typeof(JSONArray)); }
        public JSONArray optJSONArray(object key) { return opt(key) as JSONArray; }

        public string toString()
        {
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Write(writer, this);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public override string ToString()
        {
            return toString();
        }

        private object Require(object key, Type type)
        {
            object value = Coerce(get(key), type);
            if (value == null)
            {
                throw new JSONException("Value at " + key + " is not a " + type.Name);
            }
            return value;
        }

        /// <summary>
        /// Reads a value as the type, as org.json does: numbers and numeric strings as numbers
        /// (truncated for int and long), "true" and "false" as booleans, anything as a string;
        /// null where it can't.
        /// </summary>
        private static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (type == typeof(bool))
            {
                string text = (value as string ?? "").ToLowerInvariant();
                return text == "true" || text == "false" ? bool.Parse(text) : null;
            }
            try
            {
                if (value is bool || !(value is IConvertible))
                {
                    return null;
                }
                double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (type == typeof(double))
                {
                    return number;
                }
                return value is long || value is int ? Convert.ChangeType(value, type) : Convert.ChangeType(Math.Truncate(number), type);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static T Parse<T>(string json) where T : JSONValues
        {
            try
            {
                // Only strict JSON parses in this stub; org.json's reader also takes single-quoted
                // strings and unquoted names.
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    T parsed = FromElement(document.RootElement) as T;
                    if (parsed == null)
                    {
                        throw new JSONException("Not a " + typeof(T).Name + ": " + json);
                    }
                    return parsed;
                }
            }
            catch (JsonException e)
            {
                throw new JSONException(e.Message);
            }
        }

        private static object FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONObject obj = new JSONObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj.put(property.Name, FromElement(property.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.put(FromElement(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.TryGetInt32(out int i) ? i : element.TryGetInt64(out long l) ? l : (object)element.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    // JSON null becomes C# null in this stub, so get throws and opt gives null for
                    // it, unlike org.json, which reads it as JSONObject.NULL and whose get returns
                    // that.
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object value)
        {
            if (value is JSONObject obj)
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> pair in obj.values)
                {
                    writer.WritePropertyName(pair.Key);
                    Write(writer, pair.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is JSONArray array)
            {
                writer.WriteStartArray();
                foreach (object item in array.values)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else if (value == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                JsonSerializer.Serialize(writer, value, value.GetType());
            }
        }
    }

    public class JSONObject : JSONValues
    {
        internal readonly OrderedDictionary<string, object> values = new OrderedDictionary<string, object>();

        public JSONObject()
        {
        }

        public JSONObject(string json)
        {
            values = Parse<JSONObject>(json).values;
        }

        public override object opt(object name)
        {
            object value;
            values.TryGetValue((string)name, out value);
            return value;
        }

        public bool has(string name)
        {
            return values.ContainsKey(name);
        }

        public int length()
        {
            return values.Count;
        }

        /// <summary>
        /// A null value is kept under the name in this stub, so has stays true and get throws for
        /// it, unlike org.json, whose put with null removes the name.
        /// </summary>
        public JSONObject put(string name, object value)
        {
            values[name] = value;
            return this;
        }

        /// <summary>
        /// Keeps the values under name in an array, from the first one on.
        /// </summary>
        public JSONObject append(string name, object value)
        {
            object current = opt(name);
            if (current == null)
            {
                return put(name, new JSONArray().put(value));
            }
            if (!(current is JSONArray array))
            {
                throw new JSONException("Value at " + name + " is not a JSONArray");
            }
            array.put(value);
            return this;
        }

        /// <summary>
        /// Stores one value as it is, and makes an array once a second one arrives.
        /// </summary>
        public JSONObject accumulate(string name, object value)
        {
            object current = opt(name);
            if (current == null)
            {
                return put(name, value);
            }
            if (current is JSONArray array)
            {
                array.put(value);
                return this;
            }
            return put(name, new JSONArray().put(current).put(value));
        }

        public object remove(string name)
        {
            object value = opt(name);
            values.Remove(name);
            return value;
        }
    }

    public class JSONArray : JSONValues
    {
        internal readonly List<object> values = new List<object>();

        public JSONArray()
        {
        }

        public JSONArray(string json)
        {
            values = Parse<JSONArray>(json).values;
        }

        public override object opt(object index)
        {
            int i = (int)index;
            return i >= 0 && i < values.Count ? values[i] : null;
        }

        public int length()
        {
            return values.Count;
        }

        public JSONArray put(object value)
        {
            values.Add(value);
            return this;
        }

        /// <summary>
        /// An index past the end pads the array with nulls; a negative one throws.
        /// </summary>
        public JSONArray put(int index, object value)
        {
            if (index < 0)
            {
                throw new JSONException("Index " + index + " out of range");
            }
            while (values.Count <= index)
            {
                values.Add(null);
            }
            values[index] = value;
            return this;
        }

        public object remove(int index)
        {
            object value = opt(index);
            if (index >= 0 && index < values.Count)
            {
                values.RemoveAt(index);
            }
            return value;
        }
    }
}
