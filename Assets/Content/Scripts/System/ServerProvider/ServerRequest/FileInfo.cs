/*
 * Describes one file by name, path and hash, all strings that cannot be changed from outside once
 * the object is built. It shares its name with System.IO.FileInfo, so code that imports both
 * namespaces must qualify it.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using UnityEngine;

    public class FileInfo
    {
        /// <summary>
        /// SerializeField lets Unity's serializer store these private fields, which have no public
        /// setter.
        /// </summary>
        [SerializeField]
        private string name;
        [SerializeField]
        private string path;
        [SerializeField]
        private string hash;

        public FileInfo()
        {
            name = string.Empty;
            path = string.Empty;
            hash = string.Empty;
        }

        public FileInfo(string name, string path, string hash)
        {
            this.name = name;
            this.path = path;
            this.hash = hash;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }
        }

        public string Hash
        {
            get
            {
                return hash;
            }
        }
    }
}
