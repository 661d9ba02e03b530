/*
 * The other half of RotatingObject: the rotation applied every frame, in Euler degrees.
 */
public partial class RotatingObject
{
    public global::UnityEngine.Vector3 mySpeed;
}
