/*
 * Lets the user load an image or PDF from the path stored in PlayerPrefs under "ruta", checks the
 * form fields, and uploads the bytes to Parse. The record is saved in the class named by the
 * "evento" key. loadfoto or loadpdf must run first, because they fill datos and set cargado, which
 * subir and subirpdf check before starting an upload. Each upload is a chain of two coroutines:
 * the file save, then, on success, a record save that points at that file. Both coroutines signal
 * an end state by setting estado to false, and Update then hides the loading overlay; a webcam
 * preview also plays on this object's renderer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Parse;
using System.IO;
public class photo : MonoBehaviour {
    /// <summary>
    /// Set to true by loadfoto or loadpdf once datos holds file bytes. Nothing here resets it to
    /// false, so later uploads reuse the last loaded data.
    /// </summary>
    public bool cargado;
    public InputField nombre;
    public InputField titulo;
    public InputField contenido;
    /// <summary>
    /// Live camera feed shown through this object's renderer material. It starts in Start and is
    /// restarted by repeat.
    /// </summary>
    WebCamTexture webCamTexture;
    Texture2D picture;
    public Text texto;
    public int level;
    /// <summary>
    /// The ParseFile saved by the first coroutine. The second coroutine stores it as a field on the
    /// record, so it must be saved before uploadingobject or uploadingobjectpdf runs.
    /// </summary>
    public ParseFile archivo;
    /// <summary>
    /// Written by the CountAsync callbacks in revisar and consulta.
    /// </summary>
    public int count;
    /// <summary>
    /// When true, revisar uploads even when count has reached the limit of 5.
    /// </summary>
    public bool pro;

    public Image imagendoctor;
    public GameObject canvascontroller;
    public GameObject loading;
    public GameObject plano2;
    /// <summary>
    /// False means the loading overlay should be hidden. Update hides it and sets this back to
    /// true, so each false hides the overlay once.
    /// </summary>
    public bool estado;
    public Text textoarchivo;
    public GameObject dropmenu;
    /// <summary>
    /// Raw bytes of the loaded file. uploading replaces them with a PNG re-encoding before saving.
    /// </summary>
    public byte[] datos;
    public string path;
    /// <summary>
    /// Parse class name for the uploaded record, refreshed every frame in Update.
    /// </summary>
    public string eventoquery;
    // Use this for initialization
    void Start()
    {
        webCamTexture = new WebCamTexture();
        GetComponent<Renderer>().material.mainTexture = webCamTexture;
        webCamTexture.Play();
    }
    public void loadfoto()
    {
        // The 1024x1024 size is temporary, because LoadImage resizes the texture to the decoded
        // image.
        Texture2D marco = new Texture2D(1024,1024);
        path = PlayerPrefs.GetString("ruta");
        // If the path is empty or missing, ReadAllBytes throws and the method stops before cargado
        // is set.
        datos = System.IO.File.ReadAllBytes(path);
        marco.LoadImage(datos);
        // The sprite covers the whole texture, with a centred pivot and 100 pixels per unit.
        imagendoctor.sprite = Sprite.Create(marco, new Rect(0, 0, marco.width, marco.height), new Vector2(0.5f, 0.5f), 100);
        cargado = true;
    }
    public void loadpdf()
    {
        path = PlayerPrefs.GetString("ruta");
        textoarchivo.text = path;
        // PDF bytes are kept unchanged; only the path is shown, in textoarchivo.
        datos = System.IO.File.ReadAllBytes(path);
        cargado = true;
    }
    public void subir()
    {
        // Checks run in order: loaded data, then nombre, titulo and contenido. Only the first
        // failure is reported in texto.
        if (cargado)
        {
            if (this.nombre.text != string.Empty)
            {
                if (this.titulo.text != string.Empty)
                {
                    if (this.contenido.text != string.Empty)
                    {
                        StartCoroutine(uploading());
                        // Shows the overlay and sets estado to true, so Update leaves the overlay
                        // up until a coroutine sets estado back to false.
                        loading.SetActive(true);
                        estado = true;
                        Debug.Log("subiendo");
                    }
                    else
                    {
                        Debug.Log("el campo contenido no puede estar vacio");
                        texto.text = "el campo contenido no puede estar vacio";
                    }

                }
                else
                {
                    Debug.Log("el campo titulo no puede estar vacio");
                    texto.text = "el campo titulo no puede estar vacio";
                }

            }
            else
            {
                Debug.Log("el campo nombre no puede estar vacio");
                texto.text = "el campo nombre no puede estar vacio";
            }
        }
        else
        {
            texto.text = "por favor añada una imagen";
        }
    }
    public void subirpdf()
    {
        if (cargado)
        {
            if (this.nombre.text != string.Empty)
            {
                // PDF uploads require only nombre; titulo and contenido are not checked.
                StartCoroutine(uploadingpdf());
                loading.SetActive(true);
                estado = true;
                Debug.Log("subiendo");
            }
            else
            {
                Debug.Log("el campo nombre no puede estar vacio");
                texto.text = "el campo nombre no puede estar vacio";
            }
        }
        else
        {
            texto.text = "por favor añada una imagen";
        }
    }
    public void Update()
    {
        // Re-read every frame, so a record uses whichever "evento" value is stored when its
        // coroutine builds it.
        eventoquery = PlayerPrefs.GetString("evento");
        if (!estado)
        {
            loading.SetActive(false);
            estado = true;
        }
    }
    IEnumerator uploading()
    {
        Texture2D marco = new Texture2D(1024, 1024);
        marco.LoadImage(datos);
        // Decoding and re-encoding makes the uploaded file PNG whatever format was read. The
        // texture is destroyed afterwards to release it.
        datos = marco.EncodeToPNG();
        Destroy(marco);
        archivo = new ParseFile("imagen.png", datos);
         Task saveTask = archivo.SaveAsync();
        Debug.Log("subiendo");
        // Polls once per frame until the save task finishes, which keeps the main thread free.
        while (!saveTask.IsCompleted)
            yield return null;
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            // Each inner exception overwrites texto, so only the last one shows. The code part is
            // empty when the exception is not a ParseException, because ?. yields null.
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException parseexception = e as ParseException;
                texto.text = "parselogin: error message " + e.Message;
                texto.text += "\nparselogin : error code: " + parseexception?.Code;
                estado = false;
            }
        }
        else
        {
            texto.text = "foto guardada";
       
            
            // The record is saved only after the file succeeds, since it references archivo.
            StartCoroutine(uploadingobject());
          
        }
    }
    IEnumerator uploadingobject()
    {
        // Each call creates a new object, so every upload adds a row rather than updating one.
        ParseObject expositor = new ParseObject(this.eventoquery);
        expositor["nombre_expositor"] = this.nombre.text;
        expositor["titulo_expositor"] = this.titulo.text;
        expositor["contenido_expositor"] = this.contenido.text;
        expositor["imagencurriculo"] = archivo;
        Task saveTask = expositor.SaveAsync();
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
                estado = false;
            }
        }
        else
        {
            texto.text = "expositor sincronizado";
            estado = false;
            // On success, switches to screen 4 and resets the retrieveexpositor on that canvas.
            this.canvascontroller.GetComponent<canvascontroller>().changuescreen(4);
            this.canvascontroller.GetComponent<canvascontroller>().canvas[4].GetComponent<retrieveexpositor>().reset();
        }


    }
    public void revisar()
    {
        // Counts "prendas" rows that have categoria "evento" and tipo "superior".
        var query = ParseObject.GetQuery("prendas")
         .WhereEqualTo("categoria", "evento").WhereEqualTo("tipo", "superior");
            // The callback runs when the count finishes. A fault writes a connection message;
            // otherwise the result goes into count.
            query.CountAsync().ContinueWith(t =>
            {
            if (t.IsFaulted)
            {
                texto.text = "ha ocurrido un error, revise su conexion a internet";
             
            }
            else
            {
                count = t.Result;
               
           
            }
    });

        // Limit of 5: a count of 4 uploads; a count of 5 or more uploads only when pro is true and
        // otherwise shows the limit message.
        if (count >= 5)
        {
            if (!pro)
            {
                texto.text = "has alcanzado el limite de prendas para esta categoria, " +
                    "descarga la version pro para usar la aplicacion sin limites";
            }
            else
            {
                StartCoroutine(uploading());
            }
        }
        else
        {
            StartCoroutine(uploading());
        }

    }
    public void consulta()
    {
        var query = ParseObject.GetQuery("prendas")
        .WhereEqualTo("categoria", "evento").WhereEqualTo("tipo", "superior");
       
      
            // Same query as revisar, but the result is only logged.
            query.CountAsync().ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Debug.Log("ha ocurrido un error, revise su conexion a internet");
                }
                else
                {
                    count = t.Result;
                    Debug.Log(count);
                }
            });
    }
    IEnumerator uploadingpdf()
    {
        // The PDF bytes are uploaded unchanged under the name "doc.pdf".
        archivo = new ParseFile("doc.pdf", datos);
        Task saveTask = archivo.SaveAsync();
        Debug.Log("subiendo");
        while (!saveTask.IsCompleted)
            yield return null;
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException parseexception = e as ParseException;
                texto.text = "parselogin: error message " + e.Message;
                texto.text += "\nparselogin : error code: " + parseexception?.Code;
                estado = false;
            }
        }
        else
        {
            texto.text = "foto guardada";


            StartCoroutine(uploadingobjectpdf());

        }
    }
    IEnumerator uploadingobjectpdf()
    {
        // The PDF record holds only the name and the file, in its own field names.
        ParseObject documento = new ParseObject(this.eventoquery);
        documento["nombre_doc"] = this.nombre.text;
        documento["documento"] = archivo;

        Task saveTask = documento.SaveAsync();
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
                estado = false;
            }
        }
        else
        {
            texto.text = "expositor sincronizado";
            estado = false;
            this.canvascontroller.GetComponent<canvascontroller>().changuescreen(4);
            this.canvascontroller.GetComponent<canvascontroller>().canvas[4].GetComponent<retrieveexpositor>().reset();
        }


    }
    /// <summary>
    /// Restarts the camera preview, hides dropmenu and shows the renderer again.
    /// </summary>
    public void repeat()
    {
        webCamTexture.Play();
        dropmenu.gameObject.SetActive(false);
        this.GetComponent<Renderer>().enabled = true;
    }


}
