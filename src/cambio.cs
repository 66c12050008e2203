using UnityEngine;

public class cambio : MonoBehaviour {
	public GameObject canvascontroller;
	public GameObject[] expositores;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Shows only the panel at index pantalla, which must be a valid index into expositores.
	/// </summary>
	public void changue(int pantalla){
		for (int i = 0; i < expositores.Length; i++) {
			expositores [i].SetActive (false);
		}
		expositores [pantalla].SetActive (true);
	}
}
