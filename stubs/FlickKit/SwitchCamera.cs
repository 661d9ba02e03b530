/*
 * Stand-in for the kit's SwitchCamera: whether the match is seen from the kicker's side (front) or
 * from behind the keeper.
 */
using UnityEngine;

public class SwitchCamera : MonoBehaviour
{
    public static SwitchCamera share;

    private bool _isFront;

    public bool IsFront
    {
        get { return _isFront; }
        set { _isFront = value; }
    }

    private void Awake()
    {
        share = this;
    }
}
