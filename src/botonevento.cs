using UnityEngine;
using UnityEngine.UI;
using Parse;
using System.Resources;


/// <summary>
/// Start and Update are empty, so this component adds no behaviour.
/// </summary>
public class botonevento : MonoBehaviour {
	// Use this for initialization

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
