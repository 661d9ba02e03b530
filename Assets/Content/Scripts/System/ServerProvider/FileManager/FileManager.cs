/*
 * Keeps the server data that is not in the database as text files in the persistent data folder,
 * one sub-folder per download indicator (DataBase, Configs, ...). LoadData of a file that is not
 * there gives an empty string. DestroyDataBase deletes the database file, so that it is made anew
 * on its next use. The object is kept across scene loads.
 */
using System.IO;
using UnityEngine;

namespace Assets.Content.Scripts.System.ServerProvider.FileManager
{
    public class FileManager : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void SaveData(ServerProvideDownloadIndicator folder, string json, string fileName)
        {
            string folderPath = GetFolderPath(folder);
            Directory.CreateDirectory(folderPath);
            File.WriteAllText(Path.Combine(folderPath, fileName), json);
        }

        public string LoadData(ServerProvideDownloadIndicator folder, string fileName)
        {
            string filePath = Path.Combine(GetFolderPath(folder), fileName);
            if (!File.Exists(filePath))
            {
                return string.Empty;
            }
            return File.ReadAllText(filePath);
        }

        public void DestroyDataBase(string dbFileName)
        {
            File.Delete(Path.Combine(Application.persistentDataPath, dbFileName));
        }

        private string GetFolderPath(ServerProvideDownloadIndicator folder)
        {
            return Path.Combine(Application.persistentDataPath, folder.ToString());
        }
    }
}
