using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using UnityEngine;
/// <summary>
/// Manages some stuff like save and load data of the game from files.
/// </summary>
public static class DataManagingUtility<T>
{
    /// <summary>
    /// The progressfile path
    /// </summary>
    static readonly string Path = DataFileNames.MainGameFolderName;
    
    /// <summary>
    /// Saves the data with a file with a name into a specified binary format.
    /// </summary>
    /// <param name="data">The data want to be save.</param>
    /// <param name="fileName">Name of the file (the name should contain the extension of the file).</param>
    public static void SaveDataWithBinarryFormatter(T data, string fileName)
    {
        //Checks if the save folder isn't exist, then create a new directory
        if (!Directory.Exists(Path)) Directory.CreateDirectory(Path);

        BinaryFormatter bf = new BinaryFormatter();

        FileStream file = File.Create(Path + fileName);
        bf.Serialize(file, data);
        file.Close();
    }
    /// <summary>
    /// Loads the data with binarry formatter.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    public static T LoadDataWithBinarryFormatter(string fileName)
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (FileStream file = File.Open(Path + fileName, FileMode.Open))
        {
            return (T)bf.Deserialize(file);
        }
    }
    public static TType LoadDataFromResources<TType>(string filePath) where TType : UnityEngine.Object
    {
        return Resources.Load<TType>(filePath);

    }
    /// <summary>
    /// Clears the saved data of a specified file.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    public static void ClearData(string fileName)
    {
        File.Delete(Path + fileName);
    }
    /// <summary>
    /// Determines whether the data of the specified file exists.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    public static bool DataExists(string fileName)
    {
        return File.Exists(Path + fileName);
    }


}
