using UnityEngine;
using UnityEngine.UI;
public class inputencuesta : MonoBehaviour {
	public InputField repsuesta;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sends the typed text as the survey answer; empty text is passed on unchanged.
	/// </summary>
	public void seleccionado(){

		string textoseleccionado = repsuesta.text;
		GameObject.FindGameObjectWithTag ("encuesta").GetComponent<ENCUESTA> ().responder (textoseleccionado);


	}
}
