using UnityEngine;
using UnityEngine.UI;
public class usuario : MonoBehaviour {
   
    public InputField nombres;
    public InputField apellidos;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void saving(){
        // Saves only when both parts are filled, under the "user" key that nombre shows and signin
        // uploads.
        if (nombres.text != string.Empty && apellidos.text != string.Empty)
        {
            PlayerPrefs.SetString("user", nombres.text + " " + apellidos.text);
        }
    }
}
