/*
 * The game scene: the match and the kit's objects.
 */
using UnityEngine;

namespace Player
{
    public static class GameScene
    {
        public static void Build()
        {
            new GameObject("Main Camera", typeof(Camera));
        }
    }
}
