using UnityEngine;

public class openning : MonoBehaviour {

	public GameObject[] pantallaabrir;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Only activates the chosen screen; it never hides any others.
	/// </summary>
	public void open(int numero)
	{

		pantallaabrir [numero].SetActive (true);

	}
}
