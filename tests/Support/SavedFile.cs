/*
 * Reads one file that a run of the game saved with BinaryFormatter in its game folder, which lies
 * inside the save folder.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Tests.Support
{
    public static class SavedFile
    {
        /// <summary>
        /// The name begins with a slash, as DataFileNames give it.
        /// </summary>
        public static T Load<T>(string data, string name)
        {
#pragma warning disable SYSLIB0011
            using (var file = File.OpenRead(Path.Combine(data, "Freekick2017") + name))
            {
                return (T)new BinaryFormatter().Deserialize(file);
            }
#pragma warning restore SYSLIB0011
        }
    }
}
