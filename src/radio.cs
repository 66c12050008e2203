using UnityEngine;

/// <summary>
/// Only holds inspector settings: stream address and play/pause/background sprites.
/// </summary>
public class radio : MonoBehaviour
{
    //add here the url of your stream or file


    public string streamurl;

    //Sprite of the background
    public Sprite fondo;

    //Sprite para el boton de play y de pausa
    public Sprite BotonPlay;
    public Sprite BotonPause;
    // Use this for initialization
    void Start()
    {

    }


    void Update()
    {

    }
}
