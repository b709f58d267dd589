/*
 * Wraps an org.json.JSONObject and forwards each accessor to the Java method of the same name
 * through AndroidJavaObject.Call. The get methods keep org.json behaviour and throw when the key
 * is missing or the value cannot be converted. The opt methods return org.json's default or the
 * given fallback instead. getJson and getJsonArray catch every exception and return null. put,
 * append and accumulate return this so calls can be chained.
 */
using System;
using UnityEngine;

namespace GalvaNor.Android.Base
{
    public class Json : ObjectBase
    {
        public Json() : base("org.json.JSONObject")
        {
        }

        /// <summary>
        /// Parses the text on the Java side; invalid JSON makes the Java constructor throw, which
        /// surfaces here as an exception.
        /// </summary>
        public Json(string json) : base(new AndroidJavaObject("org.json.JSONObject", json))
        {
        }

        public Json(AndroidJavaObject obj) : base(obj)
        {
        }

        public bool isNull(string name)
        {
            return GetObject().Call<bool>("isNull", name);
        }

        public bool has(string name)
        {
            return GetObject().Call<bool>("has", name);
        }

        public int length()
        {
            return GetObject().Call<int>("length");
        }

        /// <summary>
        /// The value comes back as an AndroidJavaObject typed as object, or null, so numbers and
        /// strings still have to be read out of the Java object.
        /// </summary>
        public object opt(string name)
        {
            return GetObject().Call<AndroidJavaObject>("opt", name);
        }

        public bool getBoolean(string name)
        {
            return GetObject().Call<bool>("getBoolean", name);
        }

        /// <summary>
        /// Without a fallback, org.json returns false for a missing or unconvertible value; optInt
        /// and optLong likewise give 0, optDouble gives NaN and optString gives an empty string.
        /// </summary>
        public bool optBoolean(string name)
        {
            return GetObject().Call<bool>("optBoolean", name);
        }

        public bool optBoolean(string name, bool fallback)
        {
            return GetObject().Call<bool>("optBoolean", name, fallback);
        }

        public double getDouble(string name)
        {
            return GetObject().Call<double>("getDouble", name);
        }

        public double optDouble(string name)
        {
            return GetObject().Call<double>("optDouble", name);
        }

        public double optDouble(string name, double fallback)
        {
            return GetObject().Call<double>("optDouble", name, fallback);
        }

        public int getInt(string name)
        {
            return GetObject().Call<int>("getInt", name);
        }

        public int optInt(string name)
        {
            return GetObject().Call<int>("optInt", name);
        }

        public int optInt(string name, int fallback)
        {
            return GetObject().Call<int>("optInt", name, fallback);
        }

        public long getLong(string name)
        {
            return GetObject().Call<long>("getLong", name);
        }

        public long optLong(string name)
        {
            return GetObject().Call<long>("optLong", name);
        }

        public long optLong(string name, long fallback)
        {
            return GetObject().Call<long>("optLong", name, fallback);
        }

        public string getString(string name)
        {
            return GetObject().Call<string>("getString", name);
        }

        public string optString(string name)
        {
            return GetObject().Call<string>("optString", name);
        }

        public string optString(string name, string fallback)
        {
            return GetObject().Call<string>("optString", name, fallback);
        }

        public JsonArray getJsonArray(string name)
        {
            // Any failure, including a missing key or a value that is not an array, is swallowed
            // and turned into null.
            try
            {
                return new JsonArray(GetObject().Call<AndroidJavaObject>("getJSONArray", name));
            }
            catch (Exception)
            {
            }

            return null;
        }

        public Json getJson(string name)
        {
            try
            {
                return new Json(GetObject().Call<AndroidJavaObject>("getJSONObject", name));
            }
            catch (Exception)
            {
            }

            return null;
        }

        public Json put(string name, object value)
        {
            // The overload is picked at compile time, so a Json held in a variable typed object
            // goes through here and is not unwrapped to its JSONObject.
            GetObject().Call<AndroidJavaObject>("put", name, value);
            return this;
        }

        public Json put(string name, Json json)
        {
            // The nested wrapper is unwrapped so that the Java object is stored, not the C#
            // instance.
            GetObject().Call<AndroidJavaObject>("put", name, json.GetObject());
            return this;
        }

        public Json putArray(string name, JsonArray array)
        {
            GetObject().Call<AndroidJavaObject>("put", name, array.GetObject());
            return this;
        }

        public Json append(string name, object value)
        {
            // org.json append stores the value inside a JSONArray under the key, adding to the
            // array if one is already there.
            GetObject().Call<AndroidJavaObject>("append", name, value);
            return this;
        }

        public Json accumulate(string name, object value)
        {
            // accumulate stores a single value as it is, and turns the entry into an array once a
            // second value is added under the same key.
            GetObject().Call<AndroidJavaObject>("accumulate", name, value);
            return this;
        }

        public object remove(string name)
        {
            return GetObject().Call<AndroidJavaObject>("remove", name);
        }

        public string toString()
        {
            // The lowercase name means this does not override C#'s ToString; call it explicitly to
            // get the JSON text.
            return GetObject().Call<string>("toString");
        }
    }
}
