/*
 * Stand-in for Unity's Vector4: four floats kept as public fields (only named by the game's Json.NET
 * converter).
 */
namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }
}
