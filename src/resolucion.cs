using UnityEngine;

public class resolucion : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Forces 800x1280 portrait in fullscreen.
        Screen.SetResolution(800, 1280, true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
