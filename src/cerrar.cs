using UnityEngine;

public class cerrar : MonoBehaviour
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
    /// Hides the GameObject this component is attached to.
    /// </summary>
    public void cerrando()
    {

        this.gameObject.SetActive(false);

    }
}
