/*
 * Spins the object every frame by mySpeed, taken as Euler angles in degrees around its local axes.
 */
using System;
[Serializable]
public partial class RotatingObject : global::UnityEngine.MonoBehaviour {
    public RotatingObject ()
    {
        // Starts at zero, so the object stays still until mySpeed is set.
        mySpeed = new global::UnityEngine.Vector3(0, 0, 0);
    }
    public virtual void Update ()
    {
        this.transform.Rotate(mySpeed);
    }
    public virtual void Main ()
    {
    }
}
