/*
 * Stand-in for Unity's Application: the game's folders, the device language and OpenURL.
 * dataPath is the checkout's Assets folder; persistentDataPath is the folder named by
 * FREEKICK_DATA, else ~/.freekick, without a trailing separator as in Unity.
 */
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private const string AssetsFolderName = "Assets";
        private const string DataFolderVariable = "FREEKICK_DATA";

        private static string _dataPath;

        public static string dataPath
        {
            get
            {
                if (_dataPath == null)
                {
                    _dataPath = FindAssetsFolder(Directory.GetCurrentDirectory()) ?? FindAssetsFolder(AppContext.BaseDirectory);
                }
                return _dataPath;
            }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        /// <summary>
        /// Read on every call, so a host may point it elsewhere before first use; the folder is
        /// created if absent.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataFolderVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".freekick");
                }
                path = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        private static string FindAssetsFolder(string start)
        {
            for (DirectoryInfo folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
            {
                string candidate = Path.Combine(folder.FullName, AssetsFolderName);
                if (Directory.Exists(candidate))
                {
                    return candidate.Replace('\\', '/');
                }
            }
            return null;
        }
    }
}
