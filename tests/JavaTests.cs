/*
 * Exercises the Java bridge wrappers: Json and JsonArray over org.json, the BufferedReader,
 * InputStreamReader and InputStream chain, and ClassBase. It builds JSON, prints it, parses it
 * back and reads it, and it checks where a missing value gives null and where it throws
 * JSONException.
 */
using System.Collections.Generic;
using System.IO;
using GalvaNor.Android.Base;
using GalvaNor.Android.io;
using org.json;
using UnityEngine;
using Xunit;

namespace GalvaNor.Tests
{
    public class JavaTests
    {
        [Fact]
        public void JsonBuiltPrintedAndParsedAgain()
        {
            JsonArray scores = new JsonArray().put(10).put(2.5).put(new Json().put("best", true));
            // Putting a value at index 5 of a three-item array fills indices 3 and 4 with null, as
            // org.json does. The length becomes 6, and isNull(3) holds.
            scores.put(5, "last");
            Json root = new Json().put("player", new Json().put("name", "forest").put("level", "3")).putArray("scores", scores).put("id", 12345678901L);

            Json parsed = new Json(root.toString());
            Assert.Equal("forest", parsed.getJson("player").getString("name"));
            // "level" was stored as the string "3", and getInt still reads 3. In the same way,
            // getInt on 2.5 gives 2.
            Assert.Equal(3, parsed.getJson("player").getInt("level"));
            // A value beyond the int range survives the round trip as a long.
            Assert.Equal(12345678901L, parsed.getLong("id"));
            JsonArray again = parsed.getJsonArray("scores");
            Assert.Equal(6, again.length());
            Assert.Equal(2, again.getInt(1));
            Assert.Equal(2.5, again.getDouble(1));
            Assert.True(again.getJson(2).getBoolean("best"));
            Assert.True(again.isNull(3));
            Assert.Equal("last", again.getString(5));

            Assert.Equal(7, parsed.optInt("missing", 7));
            Assert.Equal("", parsed.optString("missing"));
            // getJson on a missing key gives null. On an array, getJson(9) past the end throws
            // instead, as does getInt on a key that holds an object.
            Assert.Null(parsed.getJson("missing"));
            Assert.Null(again.optJson(1));
            Assert.Equal("forest", new Json((AndroidJavaObject)parsed.opt("player")).getString("name"));
            Assert.Null(parsed.opt("missing"));
            Assert.True(new Json((AndroidJavaObject)again.get(2)).getBoolean("best"));
            Assert.Null(again.opt(9));
            Assert.NotNull(again.remove(0));
            Assert.Equal(5, again.length());
            Assert.Throws<JSONException>(() => again.getJson(9));
            Assert.Throws<JSONException>(() => parsed.getInt("player"));
            Assert.Throws<JSONException>(() => new Json("{\"broken\":"));

            // accumulate stores a single value as it is, and turns it into an array on the second
            // call. append makes an array even for a single value.
            Json tags = new Json().accumulate("tag", "a").append("log", 1);
            Assert.Equal("a", tags.getString("tag"));
            tags.accumulate("tag", "b");
            Assert.Equal("[\"a\",\"b\"]", tags.getJsonArray("tag").GetObject().Call<string>("toString"));
            Assert.Equal(1, tags.getJsonArray("log").length());
            Assert.Equal(2, new JsonArray((AndroidJavaObject)tags.remove("tag")).length());
            Assert.False(tags.has("tag"));
        }

        [Fact]
        public void StreamLinesUntilNull()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "first", "second" });
            // readLine gives each line without its line break and gives null at end of file, which
            // ends the loop.
            BufferedReader reader = new BufferedReader(new InputStreamReader(new InputStream(new AndroidJavaObject("java.io.FileInputStream", path))));

            List<string> lines = new List<string>();
            for (string line = reader.readLine(); line != null; line = reader.readLine())
            {
                lines.Add(line);
            }
            reader.close();
            Assert.Equal(new[] { "first", "second" }, lines);
        }

        [Fact]
        public void ClassBaseMakesANewObjectEachCall()
        {
            ClassBase jsonClass = new ClassBase("org.json.JSONObject");

            // GetInstance makes a new object each time: the key put into the first one does not
            // show in the second.
            Json first = new Json(jsonClass.GetInstance()).put("k", 1);
            Assert.Equal(1, first.length());
            Assert.Equal(0, new Json(jsonClass.GetInstance()).length());
        }
    }
}
