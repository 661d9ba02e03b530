/*
 * Marks the ball: the object carrying this component becomes BallTransform when it wakes, and
 * the kicker places and turns itself around it.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn
{
    public class Ball : MonoBehaviour
    {
        private static Transform _ballTransform;

        public static Transform BallTransform
        {
            get { return _ballTransform; }
        }

        private void Awake()
        {
            _ballTransform = transform;
        }
    }
}
