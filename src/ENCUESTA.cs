/*
 * Runs a step-by-step survey. Each answer passed to responder is stored in respuestastextos at the
 * current indice, then indice advances and changuescreen hides every screen in encuestas and shows
 * the next one. When indice reaches 15, or an answer arrives after respuestastextos is full,
 * construirmail fills the modelomail template with the fifteen answers and the stored pais and
 * especialidad, gives the text to the EmailUnity component on the same object and asks it to send.
 * Reset returns to the first screen without clearing earlier answers.
 */
using UnityEngine;
using UnityEngine.UI;
public class ENCUESTA : MonoBehaviour {
	public int limite;
	public int indice;
	public GameObject[] encuestas;
	public string[] preguntastextos, respuestastextos;
	public string cuerpocorreo;
	public Text modelomail;
	// Use this for initialization
	void Start () {
	
	}
	public void Reset(){
		indice = 0;
		changuescreen ();
	}
	public void changuescreen()
	{
		for (int s = 0; s < encuestas.Length; s++) {
			encuestas [s].SetActive (false);
		}
		// Once 15 answers are stored (indices 0 to 14), the mail is built instead of another
		// screen being shown.
		if (indice == 15) {
			construirmail ();
		} else {
			encuestas [indice].SetActive (true);
		}

	}
	// Update is called once per frame
	void Update () {
	
	}

	public void responder(string respuesta){
		// When every slot is already filled, further answers are discarded and the mail is built
		// again.
		if (indice < respuestastextos.Length) {
			respuestastextos [indice] = respuesta;
			indice++;
			changuescreen ();
		} else {
			construirmail ();
		}
	}
	public void construirmail(){
		cuerpocorreo = modelomail.text;

		string especialidad = PlayerPrefs.GetString ("especialidad");
		string pais = PlayerPrefs.GetString ("pais");

		// Each token is swapped for the answer at its matching index, so respuestastextos needs at
		// least 15 entries; a token missing from the template is simply left out of the result.
		cuerpocorreo = cuerpocorreo.Replace ("respuestacero", respuestastextos [0]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestauno",respuestastextos[1]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestados",respuestastextos[2]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestatres",respuestastextos[3]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestacuatro",respuestastextos[4]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestacinco",respuestastextos[5]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestaseis",respuestastextos[6]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestasiete",respuestastextos[7]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestaocho",respuestastextos[8]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestanueve",respuestastextos[9]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestadiez",respuestastextos[10]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestaonce",respuestastextos[11]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestadoce",respuestastextos[12]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestatrece",respuestastextos[13]);
		cuerpocorreo = cuerpocorreo.Replace ("respuestacatorce",respuestastextos[14]);
		cuerpocorreo = cuerpocorreo.Replace ("pais@", pais);
		cuerpocorreo = cuerpocorreo.Replace ("especialidad@", especialidad);

		Debug.Log (cuerpocorreo);
		// The body must be set on EmailUnity before sendemail, which calls enviar on that same
		// component.
		this.gameObject.GetComponent<EmailUnity> ().cuerpo.text = cuerpocorreo;
		sendemail ();
	}

	public void sendemail(){
		
		this.gameObject.GetComponent<EmailUnity> ().enviar ();
	}
}
