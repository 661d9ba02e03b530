/*
 * Stand-in for the kit's Wall: when IsWall, the wall stands on the ball's side of the goal and blocks
 * low shots (below half the goal's height) aimed into the half of the goal it covers. A kick from the
 * widest spot (25 m to one side) puts the wall's middle halfway to that post.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    private const float Height = 0.5f;
    private const float HalfWidth = 0.5f;
    private const float SideDistance = 50f;

    public static Wall Share;

    private bool _isWall;
    private float _coverCenter;

    public bool IsWall
    {
        get { return _isWall; }
        set { _isWall = value; }
    }

    private void Awake()
    {
        Share = this;
    }

    public void SetWall(Vector3 ballPos)
    {
        _coverCenter = ballPos.x / SideDistance;
    }

    public void SetWallUniform(int teamId)
    {
        // The shirts are not drawn.
    }

    internal bool Blocks(float x, float y)
    {
        return _isWall && y < Height && Mathf.Abs(x - _coverCenter) < HalfWidth;
    }
}
