/*
 * Shows each score type's coin total from PlayerPrefs every frame, and can ask the Player-tagged
 * object to re-query remote records.
 */
using UnityEngine;
using UnityEngine.UI;
public class puntaje : MonoBehaviour {
    public Text[] textosscore;
    public string[] tipos;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < textosscore.Length; i++)
        {
            // The key is the type plus "viforcoins", for example "trivia1viforcoins". tipos needs
            // at least as many entries as textosscore.
            textosscore[i].text = PlayerPrefs.GetInt(tipos[i] + "viforcoins").ToString();
        }

    }
    public void sincironizar()
    {
  
        // Calls consultaregistro2 four times on the same component.
        for (int i = 0; i < 4; i++)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Back4appConnectionSample>().consultaregistro2();
        }
    }
}
