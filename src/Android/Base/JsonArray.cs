/*
 * Wraps an org.json.JSONArray and forwards each call to the Java method of the same name by index.
 * The get methods throw when the index is out of range or the value has the wrong type. The opt
 * methods return a default, a fallback or null instead. Unlike in Json, getJson and getJsonArray
 * here do not catch exceptions, so their failures reach the caller. Nested Json values are
 * unwrapped to their Java objects before being stored.
 */
using UnityEngine;

namespace GalvaNor.Android.Base
{
    public class JsonArray : ObjectBase
    {
        public JsonArray() : base("org.json.JSONArray")
        {
        }

        public JsonArray(AndroidJavaObject obj) : base(obj)
        {
        }

        public JsonArray(string json) : base(new AndroidJavaObject("org.json.JSONArray", json))
        {
        }

        public int length()
        {
            return GetObject().Call<int>("length");
        }

        public JsonArray put(object value)
        {
            // Appends the value after the last element, so the length grows by one.
            GetObject().Call("put", value);
            return this;
        }

        public JsonArray put(Json json)
        {
            // Unwraps the Json so the array stores the JSONObject itself; a Json typed as object
            // would take the overload above instead.
            GetObject().Call("put", json.GetObject());
            return this;
        }

        public JsonArray put(int index, object value)
        {
            // org.json pads any gap with nulls when the index is past the end. With length 2,
            // put(4, x) fills indices 2 and 3 with null and leaves length 5. A negative index
            // throws.
            GetObject().Call("put", index, value);
            return this;
        }

        public bool isNull(int index)
        {
            return GetObject().Call<bool>("isNull", index);
        }

        public object get(int index)
        {
            // get throws for an out-of-range index, while opt below returns null instead; both
            // hand back an AndroidJavaObject typed as object.
            return GetObject().Call<AndroidJavaObject>("get", index);
        }

        public object opt(int index)
        {
            return GetObject().Call<AndroidJavaObject>("opt", index);
        }

        public object remove(int index)
        {
            return GetObject().Call<AndroidJavaObject>("remove", index);
        }

        public bool getBoolean(int index)
        {
            return GetObject().Call<bool>("getBoolean", index);
        }

        public bool optBoolean(int index)
        {
            return GetObject().Call<bool>("optBoolean", index);
        }

        public bool optBoolean(int index, bool fallback)
        {
            return GetObject().Call<bool>("optBoolean", index, fallback);
        }

        public double getDouble(int index)
        {
            return GetObject().Call<double>("getDouble", index);
        }

        public double optDouble(int index)
        {
            return GetObject().Call<double>("optDouble", index);
        }

        public double optDouble(int index, double fallback)
        {
            return GetObject().Call<double>("optDouble", index, fallback);
        }

        public int getInt(int index)
        {
            return GetObject().Call<int>("getInt", index);
        }

        public int optInt(int index)
        {
            return GetObject().Call<int>("optInt", index);
        }

        public int optInt(int index, int fallback)
        {
            return GetObject().Call<int>("optInt", index, fallback);
        }

        public long getLong(int index)
        {
            return GetObject().Call<long>("getLong", index);
        }

        public long optLong(int index)
        {
            return GetObject().Call<long>("optLong", index);
        }

        public long optLong(int index, long fallback)
        {
            return GetObject().Call<long>("optLong", index, fallback);
        }

        public string getString(int index)
        {
            return GetObject().Call<string>("getString", index);
        }

        public string optString(int index)
        {
            return GetObject().Call<string>("optString", index);
        }

        public string optString(int index, string fallback)
        {
            return GetObject().Call<string>("optString", index, fallback);
        }

        public Json getJson(int index)
        {
            // There is no catch here, so a missing index or an element that is not an object
            // throws to the caller.
            return new Json(GetObject().Call<AndroidJavaObject>("getJSONObject", index));
        }

        public Json optJson(int index)
        {
            // optJSONObject yields null when the index is out of range or the element is not an
            // object, and that becomes a null Json rather than a wrapper around null.
            AndroidJavaObject json = GetObject().Call<AndroidJavaObject>("optJSONObject", index);

            if (json != null)
            {
                return new Json(json);
            }

            return null;
        }

        public JsonArray getJsonArray(int index)
        {
            return new JsonArray(GetObject().Call<AndroidJavaObject>("getJSONArray", index));
        }

        public JsonArray optJsonArray(int index)
        {
            AndroidJavaObject array = GetObject().Call<AndroidJavaObject>("optJSONArray", index);

            if (array != null)
            {
                return new JsonArray(array);
            }

            return null;
        }
    }
}
