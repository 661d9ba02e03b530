/*
 * Stand-in for Unity's ParticleSystem: emits nothing; keeps the (obsolete in Unity) emission rate
 * and playback speed the game sets.
 */
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField]
        private float _emissionRate = 10f;
        [SerializeField]
        private float _playbackSpeed = 1f;

        public float emissionRate
        {
            get { return _emissionRate; }
            set { _emissionRate = value; }
        }

        public float playbackSpeed
        {
            get { return _playbackSpeed; }
            set { _playbackSpeed = value; }
        }
    }
}
