using UnityEngine;

public class canvascontroller : MonoBehaviour {

	public GameObject[] canvas;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Leaves exactly one canvas active. numeroPantalla must be a valid index into canvas.
	/// </summary>
	public void changuescreen(int numeroPantalla)
	{

		for (int i = 0; i < canvas.Length; i++) {

			canvas [i].SetActive (false);

		}

		canvas [numeroPantalla].SetActive (true);

	}
}
