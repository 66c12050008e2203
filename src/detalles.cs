/*
 * Shows one doctor's name, title, details and photo by copying the fields into the UI every frame.
 * The photo starts as defaultpicture. call downloads the image at urlimagen and replaces the
 * photo, so the new image appears on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class detalles : MonoBehaviour {
    public Text nombreDoctorTexto;
    public Text tituloDoctorTexto;
    public Text contenidoDoctorTexto;
    public Image imagendoctorUi;

    //imagen doctor
    public Sprite foto;
    public Sprite defaultpicture;

    //variables para los textos
    public string nombre;
    public string titulo;
    public string detallesdoctor;
    public string urlimagen;

    // Use this for initialization
    void Start () {
        foto = defaultpicture;



    }
	
	// Update is called once per frame
	void Update () {

        nombreDoctorTexto.text = nombre;
        tituloDoctorTexto.text =  titulo;
        contenidoDoctorTexto.text =  detallesdoctor;
        imagendoctorUi.sprite = foto;

    }
 

    public void call()
    {
        StartCoroutine(cargarimagen());
    }
    public IEnumerator cargarimagen()
    {
        WWW www = new WWW(urlimagen);
        Debug.Log("descargando imagen");
        yield return www;
        Debug.Log("imagen descargada");
        // Uses the whole texture, a centred pivot and 100 pixels per unit.
        foto = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100);

         Debug.Log("sprite creado");
       
    }
}
