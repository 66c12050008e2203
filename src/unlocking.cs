/*
 * Compares the typed password with tipotrivia. A match hides two screens and opens the target
 * screen; a mismatch shows the error screen and clears the input.
 */
using UnityEngine;
using UnityEngine.UI;
public class unlocking : MonoBehaviour {
    public GameObject pantallaabrir;
    public GameObject pantallacerrar;
    public GameObject estapantalla;
    public GameObject pantallaIncorrecta;

    public string tipotrivia;

    public InputField contraseña;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void unlock()
    {
        // The comparison is exact, so case and spaces count.
        if(contraseña.text == tipotrivia)
        {
            pantallacerrar.SetActive(false);
            estapantalla.SetActive(false);
            pantallaabrir.SetActive(true);
        }
        else
        {
            pantallaIncorrecta.SetActive(true);
            contraseña.text = string.Empty;
        }
    }
}
