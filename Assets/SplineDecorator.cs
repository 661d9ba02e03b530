/*
 * On Awake, clones every item prefab frequency times and spaces the copies evenly along the spline
 * by parameter, optionally turning each to face along it.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;

	public int frequency;

	public bool lookForward;

	public Transform[] items;

	private void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		// Open splines use count - 1 gaps so the last copy lands at t = 1, and spline.Loop uses
		// count gaps; a single copy uses step 1 to avoid dividing by zero. Example: frequency 2
		// with 3 items gives 6 copies, step 0.2 open or 1/6 looped.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1f) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1f);
		}
		int i = 0;
		for (int p = 0; p < frequency; p++) {
			for (int j = 0; j < items.Length; j++) {
				Transform item = Object.Instantiate(items[j]);
				Vector3 position = spline.GetPoint(i * stepSize);
				item.transform.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(i * stepSize));
				}
				item.transform.parent = transform;
				i += 1;
			}
		}
	}
}
