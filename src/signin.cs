/*
 * Configures the Parse client on start and uploads trivia scores as new "gamescore" records tagged
 * with the stored "user" name. Each upload coroutine creates a record with one score field and
 * waits on the save frame by frame. It then writes either success or the last error to texto, and
 * success also sets "init" to 1. sincronizar1 and sincronizar2 are the public entry points, for
 * trivia1 and trivia2.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using UnityEngine.UI;

public class signin : MonoBehaviour {
    /// <summary>
    /// Public, so the Inspector value replaces these initial strings before Start runs.
    /// </summary>
    public string AplicacionId = "YOUR_APPLICATION_ID";
    public string NetKey = "YOUR_WINDOWS_KEY";
    public string serverstring = "https://parseapi.back4app.com";
    public InputField nombre;
    public string gender;
    public Text texto;
    public int level;

    // Use this for initialization
    void Start () {
        // Must run before any SaveAsync call in this or other components, since Parse objects need
        // an initialized client.
        ParseClient.Initialize(new ParseClient.Configuration
        {
            ApplicationId = AplicacionId,
            WindowsKey = NetKey,
            Server = serverstring
           
        });
       
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void signing()
    {
     
    }
    /// <summary>
    /// Starts the trivia1 upload with the given score.
    /// </summary>
    public void sincronizar1(int score)
    {
        StartCoroutine(uploadingtrivia1(score));
    }
   
  
    /// <summary>
    /// Starts the trivia2 upload with the given score.
    /// </summary>
    public void sincronizar2(int score)
    {
        StartCoroutine(uploadingtrivia2(score));
    }
    IEnumerator uploadingtrivia1(int puntuacion)
    {
      
        // A new object per call, so each sync adds a separate record instead of updating a
        // player's earlier one.
        ParseObject gameScore = new ParseObject("gamescore");
        gameScore["playerName"] = PlayerPrefs.GetString("user");
        gameScore["trivia1"] = puntuacion;
        //registro de gamescore
        Task saveTask = gameScore.SaveAsync();
        // Waits one frame before the first completion check.
        yield return null;
        Debug.Log("ejecutado");
        while (!saveTask.IsCompleted)
            yield return null;
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            // Only the last inner exception stays in texto; the code part is empty for exceptions
            // that are not ParseException.
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException parseexception = e as ParseException;
                texto.text = "parselogin: error message " + e.Message;
                texto.text += "\nparselogin : error code: " + parseexception?.Code;
            }
        }
        else
        {
            texto.text = "usuario registrado";
            // "init" set to 1 records that at least one score save succeeded.
            PlayerPrefs.SetInt("init", 1);
        }


    }
    IEnumerator uploadingtrivia2(int puntuacion)
    {
        // Same flow as uploadingtrivia1, but the score goes into field "trivia2".
        ParseObject gameScore = new ParseObject("gamescore");
        gameScore["playerName"] = PlayerPrefs.GetString("user");
        gameScore["trivia2"] = puntuacion;

        //registro de gamescore
        Task saveTask = gameScore.SaveAsync();
        yield return null;
        Debug.Log("ejecutado");
        while (!saveTask.IsCompleted)
            yield return null;
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException parseexception = e as ParseException;
                texto.text = "parselogin: error message " + e.Message;
                texto.text += "\nparselogin : error code: " + parseexception?.Code;
            }
        }
        else
        {
            texto.text = "usuario registrado";
            PlayerPrefs.SetInt("init", 1);
        }


    }
    IEnumerator uploadingtrivia3(int puntuacion)
    {
       
        // Same flow, with the score in field "trivia3".
        ParseObject gameScore = new ParseObject("gamescore");
        gameScore["playerName"] = PlayerPrefs.GetString("user");
        gameScore["trivia3"] = puntuacion;


        //registro de gamescore
        Task saveTask = gameScore.SaveAsync();
        yield return null;
        Debug.Log("ejecutado");
        while (!saveTask.IsCompleted)
            yield return null;
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException parseexception = e as ParseException;
                texto.text = "parselogin: error message " + e.Message;
                texto.text += "\nparselogin : error code: " + parseexception?.Code;
            }
        }
        else
        {
            texto.text = "usuario registrado";
            PlayerPrefs.SetInt("init", 1);
        }


    }
    IEnumerator uploadingtrivia4(int puntuacion)
    {
       
        // Same flow, with the score in field "trivia4".
        ParseObject gameScore = new ParseObject("gamescore");
        gameScore["playerName"] = PlayerPrefs.GetString("user");
        gameScore["trivia4"] = puntuacion;

        //registro de gamescore
        Task saveTask = gameScore.SaveAsync();
        yield return null;
        Debug.Log("ejecutado");
        while (!saveTask.IsCompleted)
            yield return null;
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException parseexception = e as ParseException;
                texto.text = "parselogin: error message " + e.Message;
                texto.text += "\nparselogin : error code: " + parseexception?.Code;
            }
        }
        else
        {
            texto.text = "usuario registrado";
            PlayerPrefs.SetInt("init", 1);
        }


    }
    IEnumerator uploadingtriviatotal(int puntuacion)
    {
      
        // Same flow, with the score in field "triviatotal".
        ParseObject gameScore = new ParseObject("gamescore");
        gameScore["playerName"] = PlayerPrefs.GetString("user");
        gameScore["triviatotal"] = puntuacion;

        //registro de gamescore
        Task saveTask = gameScore.SaveAsync();
        yield return null;
        Debug.Log("ejecutado");
        while (!saveTask.IsCompleted)
            yield return null;
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException parseexception = e as ParseException;
                texto.text = "parselogin: error message " + e.Message;
                texto.text += "\nparselogin : error code: " + parseexception?.Code;
            }
        }
        else
        {
          
            texto.text = "usuario registrado";
            PlayerPrefs.SetInt("init", 1);
        }


    }

}
