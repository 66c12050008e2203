using UnityEngine;
using UnityEngine.UI;
using Parse;

public class nombre : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame from the "user" preference.
		nombretexto.text = PlayerPrefs.GetString ("user");
	}

	public Text nombretexto;
}
