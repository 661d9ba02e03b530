/*
 * Stand-in for the kit's DemoShoot: the demonstration kick, which has nothing to show when nothing is
 * drawn.
 */
using UnityEngine;

public class DemoShoot : MonoBehaviour
{
    public static DemoShoot share;

    private void Awake()
    {
        share = this;
    }

    public void Reset(bool value)
    {
    }
}
