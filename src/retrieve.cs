/*
 * Loads the event list from the Parse class eventos and builds one botoneventos button per row
 * under padre. reset removes the old buttons and starts recibiendo, whose callback fills the
 * parallel arrays off the main thread and then sets activado. Update sees the flag, hides the
 * loading panel and calls construyendo, so the buttons are created on the main thread.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using Parse;
public class retrieve : MonoBehaviour
{
    public GameObject prefab;
    public Transform padre;
    public GameObject[] titulos;
    public Text[] nombres ;
    public Text[] puntuaciones ;
    public string[] nombrescadena;
    public string[] scorecadena;
    public string[] urldescargas;
    /// <summary>
    /// Count of filled array entries; only reset sets it back to 0, so calling recibiendo on its
    /// own appends after earlier results.
    /// </summary>
    public int indice;
    public bool activado;
    public string eventoquery;

    public GameObject loading;
    
    public void reset()
    {
        indice = 0;
        // Only objects tagged boton_evento are removed, so the prefab has to carry that tag for
        // old buttons to go away.
        GameObject[] hijos = GameObject.FindGameObjectsWithTag("boton_evento");
        for (int i = 0; i < hijos.Length; i++)
        {
            Destroy(hijos[i]);
        }
        loading.SetActive(true);
        recibiendo();
        
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        eventoquery = PlayerPrefs.GetString("evento");
        if (activado == true)
        {
            loading.SetActive(false);
            activado = false;
            construyendo();
            
        }



    }
    public void construyendo()
    {

        for (int i = 0; i < indice; i++)
        {
            GameObject go = Instantiate(prefab);
            go.transform.parent = padre;
            // scorecadena holds the event name and urldescargas its link; the date is stored in
            // nombrescadena and does not reach the button.
            go.GetComponent<botoneventos>().texto = scorecadena[i];
            go.GetComponent<botoneventos>().linkurl = urldescargas[i];
           


        }
    }
    public void recibiendo()
    {
        Debug.Log("buscando");

        // Only rows with a name, a date and a link, sorted by date.
        var query = new ParseQuery<ParseObject>("eventos").WhereExists("nombre_evento").WhereExists("fecha_evento").WhereExists("link_descarga").OrderBy("fecha_evento");
       
        


        query.FindAsync().ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                Debug.Log("no se ha podido consultar");
                // A failed query still sets activado, so the loading panel is hidden and any
                // entries already counted by indice are rebuilt.
                activado = true;
                
            }
            else
            {
                
                IEnumerable<ParseObject> eventos = t.Result;
               

                foreach (ParseObject evento in eventos)
                {
                    // Results go into fixed-size arrays; rows past their length are not shown.
                    if (indice == urldescargas.Length) break;
                    string nombre = evento["nombre_evento"].ToString();
                    string fecha = evento["fecha_evento"].ToString();
                    string descarga = evento["link_descarga"].ToString();

                    Debug.Log(fecha);
                    Debug.Log(nombre);
                    

                    Debug.Log("registrado");
                  
                    nombrescadena[indice]=fecha;
                    scorecadena[indice]=nombre;

                    urldescargas[indice] = descarga;
                    indice++;

                }
                activado = true;
            }
        });
    }
    public void mostrar(int numero)
    {

        // Expects at least four titulos; it hides the first four and then shows titulos[numero].
        for (int i = 0; i < 4; i++)
        {
            titulos[i].SetActive(false);

        }
        titulos[numero].SetActive(true);

    }
}//class
