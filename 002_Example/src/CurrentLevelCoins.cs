using UnityEngine;

public class CurrentLevelCoins : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		// Read every frame so changes made elsewhere show. A missing key shows 0.
		GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt ("CurrentLevelCoins");
	}
		
}
