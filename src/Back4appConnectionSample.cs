/*
 * Registers a player on a Parse backend and later writes their quiz scores to that player's
 * gamescore row, matched by the locally stored cedula. sincronizar1 checks the two input fields
 * and starts the uploadingregistro coroutine, which on success saves user and cedula to
 * PlayerPrefs and switches screens. consultaregistro and consultaregistro2 look up the row by that
 * cedula and pass each match to sincronizar or sincronizar2. Query callbacks run off the main
 * thread, so sincronizar2 reports its outcome through estado, and Update turns that into a screen
 * change.
 */
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Back4appConnectionSample : MonoBehaviour {

    public InputField cedula, nombre;

    public GameObject pantallacerrar,pantallaabrir,pantallacerrar2,pantallaabrir2;
    /// <summary>
    /// Copies of the per-quiz coin totals, refreshed from PlayerPrefs every frame and written to
    /// the server by sincronizar2.
    /// </summary>
    public int trivia1,trivia2,trivia3,trivia4;

    public GameObject errorregistro;

    /// <summary>
    /// Set to "1" (save failed) or "2" (saved) by sincronizar2's callback; Update sets it back to
    /// "0".
    /// </summary>
    public string estado;
    public Button botonresgitro;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // These are the keys BASEDEDATOS writes as tipo + "viforcoins" when its tipo is trivia1 to
        // trivia4.
        trivia1 = PlayerPrefs.GetInt("trivia1viforcoins");
        trivia2 = PlayerPrefs.GetInt("trivia2viforcoins");
        trivia3 = PlayerPrefs.GetInt("trivia3viforcoins");
        trivia4 = PlayerPrefs.GetInt("trivia4viforcoins");
        // Failure and success both open pantallaabrir2; the value of estado only signals that a
        // result has arrived.
        if(estado == "1")
        {
            estado = "0";
            pantallaabrir2.SetActive(true);

        }
        if (estado == "2")
        {
            estado = "0";
            pantallaabrir2.SetActive(true);

        }

    }
    public void consultaregistro(string tipo,int score)
    {
        // Depends on the cedula saved by uploadingregistro; when no row matches, nothing is
        // written, and a failed query is only logged.
        var query = new ParseQuery<ParseObject>("gamescore").WhereEqualTo("cedula", PlayerPrefs.GetString("cedula"));
        query.FindAsync().ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                Debug.Log("registrando");
            }
            else
            {
                foreach (var fila in t.Result)
                {
                    sincronizar(fila, tipo, score);
                    Debug.Log("Score: " + score);
                }
            }
        });

    }
    public void activapantalla()
    {
        PlayerPrefs.SetInt("correcto",1);
    }
    public void activapantalla2()
    {
        PlayerPrefs.SetInt("error", 1);
    }
    public void consultaregistro2()
    {
        var query = new ParseQuery<ParseObject>("gamescore").WhereEqualTo("cedula", PlayerPrefs.GetString("cedula"));
        query.FindAsync().ContinueWith(t =>
        {

            if (t.IsFaulted)
            {
                Debug.Log("registrando");
            }
            else
            {
                foreach (var fila in t.Result)
                {
                   
                   
                        sincronizar2(fila);
                     
                   
                    }
                   
                }
            
        });

    }
    /// <summary>
    /// Saves the object once as it is, then in the continuation sets field celda to puntuacion and
    /// saves again without waiting. The second save runs whether or not the first one succeeded.
    /// </summary>
    public void sincronizar(ParseObject objeto,string celda, int puntuacion)
    {
        objeto.SaveAsync().ContinueWith(t =>
        {


            objeto[celda] = puntuacion;
            objeto.SaveAsync();
        });
        
    }
    public void sincronizar2(ParseObject objeto)
    {
        objeto.SaveAsync().ContinueWith(t =>
        {


            // Uses the totals that Update last copied from PlayerPrefs.
            objeto["trivia1"] = trivia1;
            objeto["trivia2"] = trivia2;
            objeto["trivia3"] = trivia3;
            objeto["trivia4"] = trivia4;
            var task = objeto.SaveAsync();

            Debug.Log("ejecutado");
            // This loop spins without yielding until the save finishes, blocking that worker
            // thread; the outcome is read once it has finished.
            while (!task.IsCompleted)
            {
            }

            if (task.IsFaulted || task.IsCanceled)
            {
                foreach (var e in task.Exception.InnerExceptions)
                {

                    ParseException parseexception = e as ParseException;
                    Debug.Log("parselogin: error message " + e.Message);
                    Debug.Log("parselogin : error code: " + parseexception?.Code);
                    Debug.Log("no se ha podido registrar el usuario.");
                    estado = "1";
                }
            }
            else
            {
                Debug.Log("usuario registrado");
                estado = "2";
            }






        });




    }



    public void sincronizar1 ()
    {
		
        // The name is checked first, so when both fields are empty only the name message is
        // logged.
        if (nombre.text == string.Empty)
        {
            Debug.Log("el campo nombre no puede estar vacio");
        }
        else if(cedula.text==string.Empty)
        {
            Debug.Log("por favor ingrese un numero de cedula");

        }
        else
        {
            StartCoroutine(uploadingregistro());
            // Disabled so the form can't be sent twice during the upload; uploadingregistro turns
            // it back on only when the save fails.
            botonresgitro.interactable = false;
         
         }
        


    }
    /// <summary>
    /// Saves a row of constant values; the save task is neither awaited nor checked.
    /// </summary>
    public void  sincronizando()
    { var gameScore = new ParseObject("GameSocre");
        gameScore["score"] = 17897;
        gameScore["playerName"] = "pedro ramos";
        gameScore.SaveAsync();
    }
  private  IEnumerator uploadingregistro()
    {
        ParseObject gameScore = new ParseObject("gamescore");
        gameScore["cedula"] = cedula.text;
        gameScore["playerName"] = nombre.text; 
             var task = gameScore.SaveAsync();

        Debug.Log("ejecutado");
        // Yields once per frame until the save finishes, so the main thread keeps running in the
        // meantime.
        while (!task.IsCompleted) {
     
            
                yield return null;
        }

        if (task.IsFaulted || task.IsCanceled) {
            foreach (var e in task.Exception.InnerExceptions)
            {

                ParseException parseexception = e as ParseException;
                Debug.Log("parselogin: error message " + e.Message);
                Debug.Log("parselogin : error code: " + parseexception?.Code);
                Debug.Log("no se ha podido registrar el usuario.");
                botonresgitro.interactable = true;

                errorregistro.SetActive(true);
            }
        }
        else
        {
            Debug.Log("usuario registrado");
            PlayerPrefs.SetString("user", nombre.text);
            // The stored cedula is the key that consultaregistro and consultaregistro2 later use
            // to find this row.
            PlayerPrefs.SetString("cedula", cedula.text);
            pantallacerrar.SetActive(false);
            pantallaabrir.SetActive(true);

        }
    }
}//class
