// Stands in for Java's java.io streams and readers, reached only through the Java bridge, with the
// members that the plug-in's wrappers call: FileInputStream makes the stream that they read.
using System.IO;

namespace java.io
{
    public class InputStream
    {
        internal Stream stream;
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(string path)
        {
            stream = File.OpenRead(path);
        }
    }

    public class Reader
    {
        internal TextReader reader;

        public void close()
        {
            reader.Dispose();
        }
    }

    public class InputStreamReader : Reader
    {
        public InputStreamReader(InputStream input)
        {
            reader = new StreamReader(input.stream);
        }
    }

    public class BufferedReader : Reader
    {
        public BufferedReader(Reader input)
        {
            reader = input.reader;
        }

        /// <summary>
        /// null at the end of the stream.
        /// </summary>
        public string readLine()
        {
            return reader.ReadLine();
        }
    }
}
