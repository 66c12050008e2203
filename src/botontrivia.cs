using UnityEngine;
using UnityEngine.UI;
public class botontrivia : MonoBehaviour {
	public string trivia;
	public Button botontriviab;
	public int limite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Disables the button once the stored count reaches limite. It re-enables only when the
		// key is absent.
		if (PlayerPrefs.HasKey (trivia)) {

			if (PlayerPrefs.GetInt (trivia) >= limite) {
				
				botontriviab.interactable = false;
			}
		} else {

			botontriviab.interactable = true;
		}

	}
}
