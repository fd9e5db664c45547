using UnityEngine;

public class smoothFollow : MonoBehaviour
{

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10f;
	// the height we want the camera to be above the target
	public float height = 5f;
	/// <summary>
	/// Lerp factor is damping times deltaTime, e.g. 2.0 at 60 fps closes about 3.3% of the height
	/// gap per frame.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	/// <summary>
	/// LateUpdate reads the target after it has moved this frame.
	/// </summary>
	void LateUpdate()
	{
		// Early out if we don't have a target
		if (!target)
			return;

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);	

		// Set the position distance meters behind the target, at the damped height.
		transform.position = target.position - currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x , currentHeight, transform.position.z);


		// Always look at the target
		transform.LookAt (target);
	}
}
