/*
 * One event button: it shows its name, and when selected it stores the name and link in
 * PlayerPrefs and then asks the canvascontroller to switch to screen 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class botoneventos : MonoBehaviour {
    public Text textoboton;
    public string texto;
    public string linkurl;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        textoboton.text = texto;


	}
    public void seleccion()
    {
        PlayerPrefs.SetString("evento", texto);
        PlayerPrefs.SetString("linkevento", linkurl);
        Debug.Log(PlayerPrefs.GetString("evento"));
        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().changuescreen(1);

    }
}
