/*
 * Returns an array of FileInfo records with the error code; Data is read-only and empty by
 * default.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using UnityEngine;

    public class HashResponse : BaseResponse
    {
        /// <summary>
        /// Unity's SerializeField makes this private array serializable although it is exposed only
        /// through a getter.
        /// </summary>
        [SerializeField]
        private FileInfo[] data;

        public HashResponse()
        {
            data = new FileInfo[0];
        }

        public HashResponse(int error, FileInfo[] data) : base(error)
        {
            this.data = data;
        }

        public FileInfo[] Data
        {
            get
            {
                return data;
            }
        }
    }
}
