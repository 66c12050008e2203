/*
 * Lists one day's agenda for the current event. recibiendo queries the Parse class named by
 * eventoctual for that day and copies each row's hour, minutes, name and object id into parallel
 * arrays. The callback runs off the main thread and only sets activado; Update then hides the
 * loading panel and calls construyendo, which creates one agendatexto row per entry with its time
 * on a 12-hour clock. reset refreshes eventoctual from the "evento" key, removes rows tagged
 * boton_agenda and queries again; a row also calls it after deleting itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using Parse;
public class retrieveagenda : MonoBehaviour {
    public GameObject prefab;
    /// <summary>
    /// Name of the Parse class to query; it is set only in reset, so reset has to run before
    /// recibiendo can pick up a newly chosen event.
    /// </summary>
    public string eventoctual;
    public Text titulo;
    public Transform padre;
    public GameObject[] titulos;
    public GameObject[] botones;
    public Text[] nombres;
    public Text[] puntuaciones;
    public string[] nombrescadena;
    public string[] scorecadena;
    public string[] minutos;
    public string[] ids;
    
    public GameObject loading;
    public string eventoquery;
    /// <summary>
    /// Day of the last query, passed to each row so the row can reload the same day after a delete.
    /// </summary>
    public string diaactual;

    public int indice;
    public bool activado;
    public void reset(string day)
    {
        indice = 0;
        eventoctual = PlayerPrefs.GetString("evento");
        GameObject[] hijos = GameObject.FindGameObjectsWithTag("boton_agenda");
        for (int i = 0; i < hijos.Length; i++)
        {
            Destroy(hijos[i]);
        }

        recibiendo(day);
    }
    // Use this for initialization
    void Start () {
		
	}
	public void consultando()
    {

    }
	// Update is called once per frame
	void Update () {
        eventoquery = PlayerPrefs.GetString("evento");
        titulo.text = eventoctual;
        if (activado == true)
        {
            activado = false;
            loading.SetActive(false);
            construyendo();
        }



    }
    public void construyendo()
    {

        for (int i = 0; i < indice; i++)
        {
            GameObject go = Instantiate(prefab);
            go.transform.parent = padre;
            go.GetComponent<agendatexto>().dia = diaactual;
            // Pads minutes 0 to 9 to two digits in place, and minutos[i] must parse as an integer
            // or int.Parse throws. For example, hour "9" with minute "5" shows as "9:05 am".
            if(int.Parse(minutos[i])==0)
            {
                minutos[i] = "00";
            }
            if (int.Parse(minutos[i]) == 1)
            {
                minutos[i] = "01";
            }
            if (int.Parse(minutos[i]) == 2)
            {
                minutos[i] = "02";
            }
            if (int.Parse(minutos[i]) == 3)
            {
                minutos[i] = "03";
            }
            if (int.Parse(minutos[i]) == 4)
            {
                minutos[i] = "04";
            }
            if (int.Parse(minutos[i]) == 5)
            {
                minutos[i] = "05";
            }
            if (int.Parse(minutos[i]) == 6)
            {
                minutos[i] = "06";
            }
            if (int.Parse(minutos[i]) == 7)
            {
                minutos[i] = "07";
            }
            if (int.Parse(minutos[i]) == 8)
            {
                minutos[i] = "08";
            }
            if (int.Parse(minutos[i]) == 9)
            {
                minutos[i] = "09";
            }
            // Hours over 12 become pm: 14 and "30" show as "2:30 pm". Hour 12 takes the other branch
            // and shows as pm, and 0 shows as 12 am.
            if (int.Parse(scorecadena[i]) >12)
            {
                int valorpm = int.Parse(scorecadena[i]) - 12;
                go.GetComponent<agendatexto>().strin2 = valorpm + ":" + minutos[i] + " pm";
                go.GetComponent<agendatexto>().strin1 = nombrescadena[i];
                go.GetComponent<agendatexto>().objectid = ids[i];
               

            }


            else
            {

                go.GetComponent<agendatexto>().strin2 = (int.Parse(scorecadena[i]) == 0 ? "12" : scorecadena[i]) + ":" + minutos[i] + (int.Parse(scorecadena[i]) == 12 ? " pm" : " am");
                go.GetComponent<agendatexto>().strin1 = nombrescadena[i];
                go.GetComponent<agendatexto>().objectid = ids[i];
            }


        }
    }
    public void recibiendo(string dia)

    {
        diaactual = dia;

        loading.SetActive(true);
        // Starts its count from 0, unlike retrieve.recibiendo, so calling this directly overwrites
        // earlier entries.
        indice = 0;
        Debug.Log("buscando");


        // Every agenda row of the current event with an hour, minutes and name on the day asked
        // for, in creation order.
        var query = new ParseQuery<ParseObject>(eventoctual).WhereExists("hora_agenda").WhereExists("min_agenda").WhereExists("accion_agenda").WhereEqualTo("dia", dia).OrderBy("createdAt").ThenBy("createdAt");

       

        query.FindAsync().ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                Debug.Log("no se ha podido consultar");
                // Because indice was set to 0 before the query, a failed query builds no rows and
                // only hides the loading panel.
                activado = true;
            }
            else
            {

                IEnumerable<ParseObject> bloques = t.Result;


                foreach (ParseObject bloque in bloques)
                {
                    // Rows beyond the length of ids are dropped.
                    if (indice == ids.Length) break;
                    string hora = bloque["hora_agenda"].ToString();
                    string minuto = bloque["min_agenda"].ToString();
                    string nombre = bloque["accion_agenda"].ToString();
                    // The object id lets the row delete this exact record through
                    // agendatexto.borrando.
                    string objectId=bloque.ObjectId;

                    Debug.Log(nombre);
                    Debug.Log(hora);

                    Debug.Log("registrado");

                    nombrescadena[indice] = nombre;
                    scorecadena[indice] = hora;
                    minutos[indice] = minuto;
                    this.ids[indice] = objectId;
                    
                    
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
}
