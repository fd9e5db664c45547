/*
 * Blinks the glow object on and off every 0.1 seconds through two methods that each schedule the
 * other.
 */
using UnityEngine;

public class TapButtonScript : MonoBehaviour {

	public GameObject glow;
	// Use this for initialization
	void Start () {
		Invoke ("glowenable" , 0.1f);
	}
	void glowdisable()
	{
		glow.SetActive (false);
		Invoke ("glowenable" , 0.1f);
	}
	void glowenable()
	{
		glow.SetActive (true);
		Invoke ("glowdisable" , 0.1f);
	}
}
