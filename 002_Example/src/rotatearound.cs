using UnityEngine;

public class rotatearound : MonoBehaviour {
	public GameObject pivot;

	// Update is called once per frame
	void Update () 
	{
		// Orbits pivot about world up at 20 degrees per second, frame-rate independent.
		transform.RotateAround (pivot.transform.position, Vector3.up ,20 * Time.deltaTime);
	}
}
