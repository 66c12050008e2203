using UnityEngine;

public class downloaddocs : MonoBehaviour {
    public string url;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Refreshed every frame so download always opens the link of the most recently chosen
        // event.
        url = PlayerPrefs.GetString("linkevento");

    }
    public void download()
    {
        Application.OpenURL( url);

    }
}
