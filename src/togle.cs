using UnityEngine;
using UnityEngine.UI;

public class togle : MonoBehaviour {

	public bool activo;
	public GameObject lista1, lista2;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Each call flips which list is visible. The first call (activo false) shows lista1.
	/// </summary>
	public void changue(){

		if (!activo) {
			activo = true;
			lista1.SetActive (true);
			lista2.SetActive (false);
		
		} else {
			activo = false;
			lista1.SetActive (false);
			lista2.SetActive (true);
		}

	}
}
