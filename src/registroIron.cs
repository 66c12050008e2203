/*
 * Saves the country and specialty chosen in two dropdowns to PlayerPrefs under pais and
 * especialidad, using each dropdown index into the matching array, then fires evento. Start fires
 * evento at once when pais was saved earlier.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class registroIron : MonoBehaviour {
	public GameObject canvascontorller;
	public string[] pais;
	public string[] especialidad;
	public Dropdown paises, especialidades;

	public UnityEvent evento;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("pais")) {
			evento.Invoke ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void registrar(){
		PlayerPrefs.SetString ("pais", pais [paises.value]);
		PlayerPrefs.SetString ("especialidad", especialidad [especialidades.value]);
		Debug.Log (PlayerPrefs.GetString ("pais"));
		Debug.Log (PlayerPrefs.GetString ("especialidad"));

		evento.Invoke ();

	}
}
