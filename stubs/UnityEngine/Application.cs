// Stand-in for Unity's engine (UnityEngine): Application, Screen and a blank-PNG writer; not the engine.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        static string sPersistentDataPath;

        /// <summary>
        /// The folder named by the environment variable PERSISTENT_DATA_PATH, else PersistentData in
        /// the current folder; made on demand. Read once (again after Engine.Reset).
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (sPersistentDataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                    sPersistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Environment.CurrentDirectory, "PersistentData") : env);
                }
                Directory.CreateDirectory(sPersistentDataPath);
                return sPersistentDataPath;
            }
        }

        internal static void ResetPaths() { sPersistentDataPath = null; }

        /// <summary>At the end of the frame: every object is destroyed and the scene's builder runs.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        /// <summary>By build index: the order in which the host registered the scenes.</summary>
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }

        public static int loadedLevel { get { return Engine.sLoadedLevel; } }

        public static string loadedLevelName { get { return Engine.sLoadedLevelName; } }

        /// <summary>No renderer here: writes a blank PNG of the screen's size to persistentDataPath/filename.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Png.Blank(Screen.width, Screen.height));
        }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    /// <summary>A valid PNG of the given size, every pixel transparent black (RGBA 0,0,0,0).</summary>
    internal static class Png
    {
        public static byte[] Blank(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;   // bit depth
            header[9] = 6;   // RGBA
            WriteChunk(png, "IHDR", header);
            MemoryStream data = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];   // filter type 0, then the pixels
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream s, string type, byte[] body)
        {
            byte[] length = new byte[4];
            WriteInt(length, 0, body.Length);
            s.Write(length, 0, 4);
            byte[] typeAndBody = new byte[4 + body.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndBody, 0);
            Buffer.BlockCopy(body, 0, typeAndBody, 4, body.Length);
            s.Write(typeAndBody, 0, typeAndBody.Length);
            byte[] crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(typeAndBody));
            s.Write(crc, 0, 4);
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static uint[] sCrcTable;

        static uint Crc32(byte[] bytes)
        {
            if (sCrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                sCrcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in bytes) crc = sCrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
