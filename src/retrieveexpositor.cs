/*
 * Loads the speakers of the current event and builds one botoexpositor button per speaker under
 * padre. reset reads the event name from PlayerPrefs evento, destroys every object tagged
 * boton_expositor and calls recibiendo. recibiendo queries that Parse class for objects that have
 * all four speaker fields. The query continuation fills the parallel arrays at indice and then
 * sets activado. Update sees the flag, hides loading and calls construyendo, which instantiates
 * the prefab for each of the first indice entries and starts its image download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine.UI;
public class retrieveexpositor : MonoBehaviour {
	//objetos para cargar la informacion
	public GameObject prefab;
	public string eventoctual;
	public Text titulo;
	public Transform padre;

	public GameObject[] titulos;
	public GameObject[] botones;
	public Text[] nombres;
	public Text[] puntuaciones;
	public string[] nombrescadena;
	public string[] scorecadena;
	public string[] minutos;
	public string[] ids; 

	public GameObject loading;
	public Texture[] texturas;
	public Sprite doctor;
	public string[] urlparsefile;
	public string eventoquery;

	public int indice;
	public bool activado;

	public void reset(){
		indice = 0;
		eventoctual = PlayerPrefs.GetString ("evento");
		//iterar para eliminar los objetos;
		GameObject[] hijos = GameObject.FindGameObjectsWithTag ("boton_expositor");

		for (int i = 0; i < hijos.Length; i++) {

			Destroy (hijos [i]);
		}
			
		recibiendo ();
	}

	// Use this for initialization
	void Start () {



	}
	public void consultando(){
		
	}
	// Update is called once per frame
	void Update () {
		eventoquery = PlayerPrefs.GetString ("evento");
		titulo.text = eventoctual;
		//construir objetos
		if (activado) {
			activado = false;
			loading.SetActive (false);
			construyendo ();
		}

	}
	public void construyendo(){
		for (int i = 0; i < indice; i++) {
			GameObject nuevoobjeto = Instantiate (prefab);
			nuevoobjeto.transform.parent = padre;
			nuevoobjeto.GetComponent<botoexpositor> ().nombre = nombrescadena [i];
			// The speaker's title is kept in minutos and the content in scorecadena.
			nuevoobjeto.GetComponent<botoexpositor> ().titulo = minutos [i];
			nuevoobjeto.GetComponent<botoexpositor> ().contenido = scorecadena [i];
			nuevoobjeto.GetComponent<botoexpositor> ().urlimagen = urlparsefile [i];
			nuevoobjeto.GetComponent<botoexpositor> ().objectid = ids [i];
			nuevoobjeto.GetComponent<botoexpositor> ().llamada ();
		}
	}
	public void recibiendo(){
		
		loading.SetActive (true);
		indice = 0;
		Debug.Log ("buscando");
		ParseQuery<ParseObject> query = ParseObject.GetQuery (eventoctual).WhereExists("nombre_expositor").WhereExists("titulo_expositor").WhereExists("contenido_expositor").WhereExists("imagencurriculo");

		query.FindAsync ().ContinueWith (t => {




			// A failed query still sets activado, so loading is hidden and, with indice at 0, no
			// buttons are built.
			if (t.IsFaulted) {

				Debug.Log ("no se ha podido consultar");
				activado = true;

			} else {

				Debug.Log ("si se ha podido consultar");
				IEnumerable<ParseObject> expositores = t.Result;


				foreach (var expositor in expositores) {
					// Stops once the arrays are full, so results beyond ids.Length are dropped;
					// the other arrays must be at least as long as ids.
					if (indice == ids.Length) break;
					string nombreexpositor = expositor ["nombre_expositor"].ToString ();
					string tituloexpositor = expositor ["titulo_expositor"].ToString ();
					string contenidoexpositor = expositor ["contenido_expositor"].ToString ();
					ParseFile imagendescarga = expositor.Get<ParseFile> ("imagencurriculo");
					string objectId = expositor.ObjectId;
					print (contenidoexpositor);
					print (nombreexpositor);
					Debug.Log ("registrado");


					urlparsefile [indice] = imagendescarga.Url.AbsoluteUri;
					nombrescadena[indice] = nombreexpositor;
					scorecadena [indice] = contenidoexpositor;
					minutos [indice] = tituloexpositor;
					ids[indice] = objectId;


					indice++;
				}
					
				activado = true;
			}
		
		});



	}
	public void mostrar(int numero){
		// Hides the first four entries of titulos and then shows the one at numero.
		for (int i = 0; i < 4; i++) {
			titulos [i].SetActive (false);
		}
		titulos [numero].SetActive (true);
	}
}
