/*
 * On start, zeroes progress and coin entries for four trivias and clears "user" and "cedula". With
 * cedula empty, registro keeps its registration screen.
 */
using UnityEngine;
using UnityEngine.UI;
public class reset : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("trivia1" , 0);
        PlayerPrefs.SetInt("trivia2", 0);
        PlayerPrefs.SetInt("trivia3", 0);
        PlayerPrefs.SetInt("trivia4", 0);
        PlayerPrefs.SetInt("trivia1viforcoins", 0);
        PlayerPrefs.SetInt("trivia2viforcoins", 0);
        PlayerPrefs.SetInt("trivia3viforcoins", 0);
        PlayerPrefs.SetInt("trivia4viforcoins", 0);
        PlayerPrefs.SetString("cedula", string.Empty);
        PlayerPrefs.SetString("user", string.Empty);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
