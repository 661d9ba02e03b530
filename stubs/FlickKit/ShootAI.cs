/*
 * Stand-in for the kit's ShootAI: the opponent's kick. It aims at either side of the goal; a higher
 * difficulty (0..1) aims nearer the posts and misses less, and a higher curve level (0..1) lifts the
 * ball, so that it clears the wall more often.
 */
using UnityEngine;

public class ShootAI : MonoBehaviour
{
    public static ShootAI shareAI;

    private void Awake()
    {
        shareAI = this;
    }

    public void shoot(Direction direction, float curveLevel, float difficulty)
    {
        float side = Random.Range(0, 2) == 0 ? -1f : 1f;
        float x = side * Random.Range(0.2f + 0.6f * difficulty, 1.15f - 0.15f * difficulty);
        float y = Random.Range(0.5f * curveLevel, 1f);
        Shoot.share.Kick(x, y);
    }
}
