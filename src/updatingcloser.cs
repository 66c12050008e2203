using UnityEngine;
using UnityEngine.UI;
public class updatingcloser : MonoBehaviour {
   
    //tipo de bandera que determina el cierre
    public string kind;
    
    public GameObject estapantalla;
	// Use this for initialization
	void Start () {
       
        // Clears the flag on start so the screen stays hidden until something sets kind to 1.
        PlayerPrefs.SetInt(kind, 0);
	}
	
	// Update is called once per frame
	void Update () {
        // Shows the screen while the flag is 1; any other value hides it.
        if (PlayerPrefs.GetInt(kind) == 1)
        {
            estapantalla.SetActive(true);
        }
        else
        {
            estapantalla.SetActive(false);
        }
	}
    public void cerrando(){
        PlayerPrefs.SetInt(kind, 0);
    }
}
