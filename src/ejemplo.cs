using UnityEngine;

public class ejemplo : MonoBehaviour {
	public string nombredepersona= "maria lopez";
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Logs the same message whatever letra is.
	/// </summary>
	public void seleccion(string letra){
		
		Debug.Log ("incorrecto");
	}
}
