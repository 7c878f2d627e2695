using UnityEngine;

namespace IxlaVel.Gaming.Engine.IO
{
    /// <summary>
    /// The game's files: data files by name under the data path, text files from Resources.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// The folder of the game's data files, with a trailing "/".
        /// </summary>
        public static string DataPath()
        {
            return Application.persistentDataPath + "/";
        }

        public static bool FileExists(string fileName)
        {
            return System.IO.File.Exists(DataPath() + fileName);
        }

        /// <summary>
        /// The file's text, or an empty string when there is no such file.
        /// </summary>
        public static string ReadFile(string fileName)
        {
            return FileExists(fileName) ? System.IO.File.ReadAllText(DataPath() + fileName) : string.Empty;
        }

        public static void WriteFile(string fileName, string content, FileMode mode)
        {
            System.IO.Directory.CreateDirectory(DataPath());
            System.IO.FileMode ioMode = mode == FileMode.Append ? System.IO.FileMode.Append : (mode == FileMode.Open ? System.IO.FileMode.OpenOrCreate : System.IO.FileMode.Create);
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(new System.IO.FileStream(DataPath() + fileName, ioMode)))
            {
                writer.Write(content);
            }
        }

        /// <summary>
        /// The text of a Resources text file (path without extension), or an empty string when there is none.
        /// </summary>
        public static string ReadResourceFile(string path)
        {
            TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
            return asset ? asset.text : string.Empty;
        }
    }
}
