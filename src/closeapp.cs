using UnityEngine;

public class closeapp : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Ends the player. The call is ignored when running inside the Unity editor.
    /// </summary>
    public void closingapp()
    {

        Application.Quit();

    }
}
