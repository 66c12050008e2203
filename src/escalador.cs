using UnityEngine;

/// <summary>
/// Forces unit scale every frame so parenting under a scaled layout does not resize this object.
/// </summary>
public class escalador : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        transform.localScale = new Vector3(1, 1, 1);
	    
	}
}
