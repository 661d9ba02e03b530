/*
 * Stand-in for the kit's ShootAI: the opponent's kick. It aims at either side of the goal; a higher
 * difficulty (0..1) aims nearer the posts and misses less, and a higher curve level (0..1) lifts the
 * ball, so that it clears the wall more often. AimAt fixes where the later kicks go instead (x, y as
 * in Shoot.Swipe), so that a run can know the opponent's shots; only tests call it.
 */
using UnityEngine;

public class ShootAI : MonoBehaviour
{
    public static ShootAI shareAI;

    private static bool _aimIsFixed;
    private static float _fixedX;
    private static float _fixedY;

    private void Awake()
    {
        shareAI = this;
    }

    public void AimAt(float x, float y)
    {
        _aimIsFixed = true;
        _fixedX = x;
        _fixedY = y;
    }

    public void shoot(Direction direction, float curveLevel, float difficulty)
    {
        if (_aimIsFixed)
        {
            Shoot.share.Kick(_fixedX, _fixedY);
            return;
        }

        float side = Random.Range(0, 2) == 0 ? -1f : 1f;
        float x = side * Random.Range(0.2f + 0.6f * difficulty, 1.15f - 0.15f * difficulty);
        float y = Random.Range(0.5f * curveLevel, 1f);
        Shoot.share.Kick(x, y);
    }
}
