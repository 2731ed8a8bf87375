/*
 * Keeps a shadow object flat on the track under its car. Each frame a ray is cast straight down
 * from one unit above the car, and the shadow follows the car's heading.
 */
using UnityEngine;

public class CarShadow : MonoBehaviour {

	Transform tf;

	int trackMask;
	public Transform carTransform;
	Vector3 offset;

	public void Toggle (bool enable) {
		gameObject.SetActive(enable);
	}

	public void SetForCar (Transform carTransform) {
		this.carTransform = carTransform;
	}

	void Awake ()
	{
		tf = transform;
		// Mask with only the "Track" layer, so the ray ignores cars and other objects.
		trackMask = 1 << LayerMask.NameToLayer("Track");
	}

	void Update ()
	{
		RaycastHit hit;
		// Rays reach 20 units. If nothing is hit, the shadow stays where it was last placed.
		if (Physics.Raycast(carTransform.position + Vector3.up, -Vector3.up, out hit, 20, trackMask))
		{
			// The 0.03 lift keeps the shadow from z-fighting with the road surface.
			tf.position = hit.point + Vector3.up * 0.03f;
			tf.eulerAngles = new Vector3(90, carTransform.eulerAngles.y, 0);
		}
	}
}
