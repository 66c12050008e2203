/*
 * Builds an agenda entry from a wrapping hour counter (0–23), a wrapping minute counter (0–59), a
 * title and dia, and saves it as a new object in the Parse class named by the PlayerPrefs key
 * evento. Update copies that key into eventoquery every frame and refreshes the hour and minute
 * labels. callupload rejects an empty title and uses presionado to allow only one upload at a
 * time. On success, uploadingobject switches to screen 2, asks retrieveagenda to reload dia and
 * clears the form through reset.
 */
using UnityEngine;
using System.Collections;
using Parse;
using UnityEngine.UI;

public class agendaupload : MonoBehaviour {

	public string dia;
	public int count;
	public Text texto, horatexto, minutotexto;
	public InputField nombredelbloque;
	public byte[] datos;
	public int hora, minuto;
	public GameObject canvascontrolador, recibiendo;
	public GameObject loadingupdate;
	public bool presionado;
	public string eventoquery;
	// Use this for initialization
	void Start () {

	}
	public void reset(){
		hora = 0;
		minuto = 0;
		nombredelbloque.text = string.Empty;
		loadingupdate.SetActive (false);
		presionado = false;
		texto.text = string.Empty;
	}
	// Update is called once per frame
	void Update () {
		eventoquery = PlayerPrefs.GetString ("evento");
		horatexto.text = hora.ToString();
		minutotexto.text = minuto.ToString();
		
	}
	/// <summary>
	/// The counters wrap without carrying, so one step up from minute 59 gives 0 and leaves hora
	/// unchanged.
	/// </summary>
	public void plusmin(){

		if (minuto == 59) {

			minuto = 0;

		} else {
			
			minuto++;

		}

	}
	public void plushora(){

		if (hora == 23) {

			hora = 0;

		} else {
			
			hora++;

		}

	}
	public void minushorahora(){

		if (hora == 0) {

			hora = 23;

		} else {

			hora--;

		}

	}
	public void minusminuto(){

		if (minuto == 0) {

			minuto = 59;

		} else {

			minuto--;

		}

	}
	public void callupload()
	{
		if (nombredelbloque.text == string.Empty) {
			Debug.Log ("el titulo del bloque no puede estar vacio.");
			texto.text = "el titulo del bloque no puede estar vacio.";
		} else {
			if (!presionado) {

				presionado = true;
				loadingupdate.SetActive (true);

				StartCoroutine (uploadingobject ());

			}



		}


	}

	IEnumerator uploadingobject()
	{
		texto.text = "guardando por favor espere..";

		ParseObject bloque = new ParseObject (eventoquery);
		bloque["hora_agenda"] = hora;
		bloque["min_agenda"] = minuto;
		bloque["accion_agenda"] = nombredelbloque.text;
		bloque["dia"] = dia;



		var saveTask = bloque.SaveAsync ();
		Debug.Log ("ejecutado");
		while (!saveTask.IsCompleted) {

			yield return null;

		}

		// On failure presionado is cleared and loading hidden so the user can retry; the error
		// shown is that of the last inner exception.
		if (saveTask.IsFaulted || saveTask.IsCanceled) {

			foreach (var e in saveTask.Exception.InnerExceptions) {

				ParseException parseexception = e as ParseException;

				texto.text = "parselogin: error message " + e.Message;

				texto.text += "\nparselogin : error code: " + parseexception?.Code;

				presionado = false;
				loadingupdate.SetActive (false);

			}

		} else {
			texto.text = "nuevo bloque guardado";
			presionado = false;

			// The screen change and the reload happen before reset, which hides the loading
			// indicator and clears the form for the next entry.
			canvascontrolador.GetComponent<canvascontroller> ().changuescreen (2);
			recibiendo.GetComponent<retrieveagenda> ().reset (dia);
			this.reset ();

		}
	}
}
