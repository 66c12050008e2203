/*
 * Backs one speaker button built by retrieveexpositor. It holds the speaker's name, title,
 * content, image URL and Parse object id, and shows the name and title on its labels every frame.
 * llamada downloads the image at urlimagen into a sprite. mostrardetalles copies all the fields
 * and that sprite to the detalles component on canvas 6 of the tagged canvascontroller, switches
 * to that screen and calls call. borrando fetches the object by objectid from the Parse class
 * named in PlayerPrefs evento, deletes it inside a task continuation and only sets borrado. The
 * next Update then hides the loading indicator and asks retrieveexpositor to reload the list.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Parse;
using System;
public class botoexpositor : MonoBehaviour {

	public string nombre;
	public string titulo;
	public string contenido;
	public string urlimagen;
	public string objectid;
	public bool borrado;
	public string eventoclase;
	public GameObject loading;
	public Image imagendoctor;
	public Text nombretexto, titulotexto;
	public GameObject detalles;
	public Sprite imagenperfil;
	// Use this for initialization
	void Start () {
		//se enlaza el loading de la carga de la informacion e imagenes
		loading = GameObject.FindGameObjectWithTag ("canvascontroller").GetComponent<canvascontroller> ().canvas [4].GetComponent<retrieveexpositor> ().loading;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Because eventoclase is refreshed every frame, borrando targets whichever event class was
		// stored most recently.
		eventoclase = PlayerPrefs.GetString ("evento");
		nombretexto.text = nombre;
		titulotexto.text = titulo;
		//al eliminar un objeto
		if (borrado) {
			// The flag is cleared first so the reload runs once per deletion attempt, whether it
			// succeeded or failed.
			borrado = false;
			//se desactiva la carga de informacion
			GameObject.FindGameObjectWithTag ("canvascontroller").GetComponent<canvascontroller> ().canvas [4].GetComponent<retrieveexpositor> ().loading.SetActive (false);
			//se actualiza la informacion 
			GameObject.FindGameObjectWithTag ("canvascontroller").GetComponent<canvascontroller> ().canvas [4].GetComponent<retrieveexpositor> ().reset ();
		}
	}

	public void llamada()
	{
		StartCoroutine(cargarimagen())	;
	}

	public IEnumerator cargarimagen()
	{


		var www = new WWW (urlimagen);
		Debug.Log ("descargando imagen");
		yield return www;

		Debug.Log ("imagen descargada");
		// The sprite covers the whole downloaded texture with its pivot at the centre, and it is
		// kept in imagenperfil so mostrardetalles can pass it on.
		imagenperfil = UnityEngine.Sprite.Create (www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f), 100.0f);
		imagendoctor.sprite = imagenperfil;
		Debug.Log ("sprite creado");


	}
	public void mostrardetalles(){

		GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller> ().canvas [6].GetComponent<detalles> ().nombre = nombre;
		GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller> ().canvas [6].GetComponent<detalles> ().titulo = titulo;
		GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller> ().canvas [6].GetComponent<detalles> ().detallesdoctor = contenido;
		GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller> ().canvas [6].GetComponent<detalles> ().urlimagen = urlimagen;
		GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller> ().canvas [6].GetComponent<detalles> ().foto = imagenperfil;
		// The fields are assigned before the screen change and call so the detail screen reads the
		// new values.
		GameObject.FindGameObjectWithTag ("canvascontroller").GetComponent<canvascontroller> ().changuescreen (6);
		GameObject.FindGameObjectWithTag ("canvascontroller").GetComponent<canvascontroller> ().canvas[6].GetComponent<detalles>().call();

	}

	public void borrando()
	{

		GameObject.FindGameObjectWithTag ("canvascontroller").GetComponent<canvascontroller> ().canvas [4].GetComponent<retrieveexpositor> ().loading.SetActive (true);
		Debug.Log ("eliminando");
		ParseQuery<ParseObject> query = ParseObject.GetQuery(eventoclase);

		query.GetAsync(objectid).ContinueWith(t => {
			
			if (t.IsFaulted) {

				// Inside the continuation only the flag is set; the Unity objects are updated
				// later by Update.
				borrado = true;

			} else {

				var resultado = t.Result.DeleteAsync();
				//se espera a que termine el borrado antes de revisar su resultado
				System.Threading.SpinWait.SpinUntil(() => resultado.IsCompleted);

				if (resultado.IsFaulted || resultado.IsCanceled) {

					foreach (var e in resultado.Exception.InnerExceptions) {

						Debug.Log ("no se ha podido borrar el objeto");
						borrado = true;

					}

				} else {

					Debug.Log ("objeto borrado");
					borrado = true;

				}
			}

		});


	}
}
