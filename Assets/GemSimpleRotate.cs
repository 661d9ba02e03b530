/*
 * Spins the object about its own up axis at gemRotationSpeed degrees per second, 5 by default.
 */
using UnityEngine;

public class GemSimpleRotate : MonoBehaviour {

    public float gemRotationSpeed = 5f;
    
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.up * gemRotationSpeed * Time.deltaTime);	
	}
}
