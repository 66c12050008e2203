/*
 * Lets a user pick a date with day, month and year counters and save a named event with a download
 * link to the Parse class eventos. lista holds the number of days in each month, indexed by mes −
 * 1, and every day and month step keeps dia within that month. The year never goes below 2018.
 * callupload requires both a name and a link, and presionado allows only one upload at a time. On
 * success the form resets, screen 0 is shown and the retrieve component reloads.
 */
using UnityEngine;
using System.Collections;
using Parse;
using UnityEngine.UI;
using System;
using System.Globalization;

public class eventoupload : MonoBehaviour {

public int dia = 1;
	public int mes = 1;
	public int ano = 2018;
	public float resultado = 1.1f;
	public int count;
	public Text texto;
	public InputField nombreEvento, diaInput, mesInput, anoInput, linkdescarga;
	public byte[] datos;
	public int[] lista;
	public Text diatexto, mestexto, anotexto;
	public GameObject canvascontrolador, recibiendo;
	public GameObject loadingupdate;
	public bool presionado;
	public string eventoquery;
	public float x;
	// Use this for initialization
	void Start () {

	}
	public void reset(){
		dia = 1;
		mes = 1;
		ano = 2018;
		// The link field is not cleared here, so it carries over to the next event.
		nombreEvento.text = string.Empty;
		loadingupdate.SetActive (false);
		presionado = false;
		texto.text = string.Empty;
	}
	// Update is called once per frame
	void Update () {
		eventoquery = PlayerPrefs.GetString ("evento");
		diatexto.text = dia.ToString();
		mestexto.text = mes.ToString();
		anotexto.text = ano.ToString();
	}
	public void plusday(){
		int numeromes = mes - 1;
		// Example: with mes 2 and lista[1] at 28, plusday on dia 28 wraps back to 1.
		if (dia == lista [numeromes]) {

			dia = 1;

		} else {
			dia++;

		}

	}
	public void minusday(){
		int numeromes = mes - 1;
		if (dia == 1) {

			dia = lista [numeromes];

		} else {
			dia--;

		}
	}
	public void plusmes(){

		if (mes == 12) {

			mes = 1;

		} else {
			mes++;
		}

		// The clamp keeps dia valid after the month changes: going from dia 31 in month 1 to month
		// 2 with lista[1] at 28 sets dia to 28.
		if (dia > lista [mes - 1]) {
			dia = lista [mes - 1];
		}

	}
	public void minusmes(){
		if (mes == 1) {

			mes = 12;

		} else {

			mes--;
		}

		if (dia > lista [mes - 1]) {
			dia = lista [mes - 1];
		}
	}
	public void plusyear(){
		ano++;
	}
	public void minusyear(){
		if (ano <= 2018) {


		} else {
			ano--;
		}
	}

	public void callupload()
	{
		if (nombreEvento.text != string.Empty) {
			if (linkdescarga.text != string.Empty) {
				if (presionado == false) {
					presionado = true;
					loadingupdate.SetActive (true);
					StartCoroutine (uploadingobject ());

				}

			} else {

				texto.text = "el campo link de descargano puede estar vacio";

			}

		} else {

			Debug.Log ("el titulo del bloque no puede estar vacio.");
			texto.text = "el campo nombre del evento no puedes estar vacio.";

		}

	}

	IEnumerator uploadingobject()
	{
		
		// The text is month first, for example 3/7/2019 00:00:00, which matches how the invariant
		// culture reads it in DateTime.Parse.
		string fecha = mes.ToString() + "/" + dia.ToString () + "/" + ano.ToString () + " 00:00:00";
		texto.text = "guardando por favor espere..";

		ParseObject evento = new ParseObject ("eventos");
		evento["fecha_evento"] = DateTime.Parse(fecha, CultureInfo.InvariantCulture);
		evento["nombre_evento"] = nombreEvento.text;
		evento["link_descarga"] = linkdescarga.text;



		var saveTask = evento.SaveAsync ();
		Debug.Log ("ejecutado");
		while (!saveTask.IsCompleted) {

			yield return null;

		}

		if (saveTask.IsFaulted || saveTask.IsCanceled) {

			foreach (var e in saveTask.Exception.InnerExceptions) {

				ParseException parseexception = e as ParseException;

				texto.text = "parselogin: error message " + e.Message;

				texto.text += "\nparselogin : error code: " + parseexception?.Code;

				// A failed save clears presionado and hides loading so the same form can be sent
				// again.
				presionado = false;
				loadingupdate.SetActive (false);

			}

		} else {
			texto.text = "nuevo evento guardado";
			presionado = false;

			canvascontrolador.GetComponent<canvascontroller> ().changuescreen (0);
			recibiendo.GetComponent<retrieve> ().reset ();
			this.reset ();

		}
	}
}
