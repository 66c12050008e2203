using UnityEngine;

public class OPEN : MonoBehaviour
{
    public GameObject cerrarCanvas;
    public GameObject AbrirCanvas;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides one canvas and shows the other, both assigned in the inspector.
    /// </summary>
    public void abrir()
    {


        cerrarCanvas.SetActive(false);
        AbrirCanvas.SetActive(true);
    }
}
