/*
 * Keeps a local registration: Start skips the registration screen when a nonempty "cedula" is
 * stored, and registrando stores the name and id, then switches screens.
 */
using UnityEngine;
using UnityEngine.UI;


public class registro : MonoBehaviour {
    public InputField nombre;
    public InputField cedula;

    public GameObject pantallacerrar;
    public GameObject pantallaabrir;
	// Use this for initialization
	void Start () {
        // A missing key and an empty value both leave the registration screen as it is.
        if (!PlayerPrefs.HasKey("cedula"))
        {
        }
        else
        {
            if (PlayerPrefs.GetString("cedula") == string.Empty)
            {

            }
            else
            {
                pantallacerrar.SetActive(false);
                pantallaabrir.SetActive(true);
            }

        }
       
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void registrando()
    {
        // Fields are checked in order, and failures are only logged.
        if (this.nombre.text == string.Empty)
        {
            Debug.Log("el campo nombre no puede estar vacio");
        }
        else if (cedula.text == string.Empty)
        {
            Debug.Log("por favor ingrese un numero de cedula");
        }
        else
        {
            PlayerPrefs.SetString("user", this.nombre.text);
            // Storing a nonempty cedula makes later Start calls go straight to pantallaabrir.
            PlayerPrefs.SetString("cedula", cedula.text);
            pantallacerrar.SetActive(false);
            pantallaabrir.SetActive(true);
        }
    }
}
