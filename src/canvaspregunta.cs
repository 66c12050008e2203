/*
 * Sends a question to a speaker. callupload checks that both the question and the speaker fields
 * are filled, and names the empty field in texto otherwise; presionado lets only one save run at a
 * time. uploadingobject saves a new object in the Parse class evento holding the question, the
 * speaker, and the pais and especialidad that registroIron stores in PlayerPrefs, polling the save
 * once per frame.
 */
using UnityEngine;
using System.Collections;
using Parse;
using UnityEngine.UI;

public class canvaspregunta : MonoBehaviour {
	public int count;
	public Text texto;
	public InputField preguntainput, expositorinput;
	public byte[] datos;
	public int[] lista;
	public GameObject canvascontrolador, recibiendo;
	public GameObject loadingupdate;
	public bool presionado;
	public string eventoquery;
	// Use this for initialization
	void Start () {
	
	}
	public void reset(){
		loadingupdate.SetActive (false);
		presionado = false;
		preguntainput.text = string.Empty;
		expositorinput.text = string.Empty;
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void callupload(){

		if (preguntainput.text != string.Empty) {

			if (expositorinput.text != string.Empty) {
				if (presionado == false) {
					presionado = true;
					loadingupdate.SetActive (true);
					StartCoroutine (uploadingobject ());

				}

			} else {

				Debug.Log ("el titulo del bloque no puede estar vacio.");
				texto.text = "El campo expositor no puede estar vacio.";

			}

		} else {

			Debug.Log ("el titulo del bloque no puede estar vacio.");
			texto.text = "El campo PREGUNTA no puede estar vacio.";

		}

	}

	IEnumerator uploadingobject()
	{

		string pais = PlayerPrefs.GetString ("pais");
		string especialidad = PlayerPrefs.GetString ("especialidad");
		texto.text = "Guardando por favor espere..";

		ParseObject pregunta = new ParseObject ("evento");
		pregunta["pais"] = pais;
		pregunta["especialidad"] = especialidad;
		pregunta["pregunta_pregunta"] = preguntainput.text;
		pregunta["expositor_pregunta"] = expositorinput.text;



		var saveTask = pregunta.SaveAsync ();
		Debug.Log ("ejecutado");
		while (!saveTask.IsCompleted) {

			yield return null;

		}

		// A failed or cancelled save clears presionado and hides the loading indicator so the user
		// can retry; the inputs keep their text.
		if (saveTask.IsFaulted || saveTask.IsCanceled) {

			foreach (var e in saveTask.Exception.InnerExceptions) {

				ParseException parseexception = e as ParseException;

				texto.text = "parselogin: error message " + e.Message;

				texto.text += "\nparselogin : error code: " + parseexception?.Code;

				presionado = false;
				loadingupdate.SetActive (false);

			}

		} else {
			// On success reset clears both inputs and hides loading, while texto keeps the
			// confirmation.
			texto.text = "Pregunta enviada al panelista";
			presionado = false;
			this.reset();

		}
	}
}
