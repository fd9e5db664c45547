/*
 * Loops a short character sequence. At 0.1 s it resets to pos and walks forward at 0.2 units per
 * second for 3 s, then dances for 3 s with the camera animator on. After that it walks on with no
 * further stop.
 */
using UnityEngine;

public class movementscript : MonoBehaviour {

	public Vector3 pos;
	public bool walk;
	public movementscript ms;
	public  GameObject walkCamera;

	// Use this for initialization
	void Start () 
	{
		ms = this;
		Invoke ("restart" , 0.1f);
	}

	// Update is called once per frame
	void Update () 
	{		
		if(walk == true )
		{
			transform.Translate (Vector3.forward * Time.deltaTime/5f);		
		}	
	}

	public void restart()
	{
		transform.position = pos;
		walk = true;
		GetComponent<Animator>().Play ("Walking");
		walkCamera.GetComponent<Animator>().enabled = false;
		// Each step schedules the next by its string name, and continuewalk schedules nothing, so
		// the dance happens once per restart.
		Invoke ("stopwalk", 3f);
	}

	public void stopwalk()
	{
		walk = false;
		GetComponent<Animator> ().Play ("Dance");
		walkCamera.GetComponent<Animator>().enabled = true;
		Invoke ("continuewalk", 3f);
	}

	public void continuewalk()
	{
		walk = true;
		GetComponent<Animator> ().Play ("Walking");
		walkCamera.GetComponent<Animator>().enabled = false;
	}
}
