using UnityEngine;
using UnityEngine.UI;
public class botonencuesta : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Sends the text of this button's child label as the answer to the object tagged "encuesta".
	/// </summary>
	public void seleccionado(){

		string textoseleccionado = this.gameObject.GetComponentInChildren<Text> ().text;
		GameObject.FindGameObjectWithTag ("encuesta").GetComponent<ENCUESTA> ().responder (textoseleccionado);
	}
}
