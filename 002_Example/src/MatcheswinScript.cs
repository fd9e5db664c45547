using UnityEngine;

public class MatcheswinScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Read every frame so the label follows the stored count. A missing key shows 0.
		GetComponent<UILabel>().text = "" +PlayerPrefs.GetInt ("Matcheswin");
	}
}
