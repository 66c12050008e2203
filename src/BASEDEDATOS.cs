/*
 * Runs one multiple-choice quiz whose progress is the PlayerPrefs integer stored under tipo +
 * "contador". Start sets that counter to 0. Update redraws the question, the four options, the
 * image and the coin value for the current counter on every frame. The four seleecion methods
 * compare their button's letter with opcionCorrecta, add coins on a match and schedule Reset.
 * Reset advances the counter, and after the last question it stores the totals and passes the
 * score to the Back4appConnectionSample on the Player-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;
public class BASEDEDATOS : MonoBehaviour
{
    public string tipo;
    /// <summary>
    /// Parallel arrays indexed by the question counter, so entry i of each array belongs to
    /// question i.
    /// </summary>
    public string[] pregunta;
    public Sprite[] imagenpregunta;
    public string[] opcion1;
    public string[] opcion2;
    public string[] opcion3;
    public string[] opcion4;
    /// <summary>
    /// Holds the letters "A" to "D", and seleecion1 to seleecion4 each compare their own letter
    /// against the entry for the current question.
    /// </summary>
    public string[] opcionCorrecta;
    /// <summary>
    /// Coins awarded for answering question i correctly; the same value is also shown as that
    /// question's label.
    /// </summary>
    public int[] ixrelorCoins;
    public Image imagenmostrar;

    public Text TextoPregunta;
    public Text TextoOpcion1;
    public Text TextoOpcion2;
    public Text TextoOpcion3;
    public Text TextoOpcion4;
    public Text Textotiempo;
    public Text TEXTOCOINS;
    public float VALOR1;
    public int TIEMPO;
    public float fill;
    /// <summary>
    /// Number of questions; Reset treats counter value limite - 1 as the last question.
    /// </summary>
    public int limite;
    public GameObject barratimer;
    /// <summary>
    /// Coins earned this session; after the last question they are saved under tipo + "viforcoins"
    /// and sent to the server.
    /// </summary>
    public int totalViforcoins;
    
    public int contador;
    
    public GameObject pantallaActual;

    public GameObject pantallaAbrir, correcto,incorrecto;
    


    void Start()
    {
        // Every start begins at question 0, whether or not an earlier run left a counter behind.
        PlayerPrefs.SetInt(tipo + "contador",0);
        Debug.Log(PlayerPrefs.GetInt(tipo+"contador"));
        
        if (PlayerPrefs.HasKey(tipo + "contador") == true)
        {
            PlayerPrefs.SetInt(tipo + "contador", 0);
            
        }

        else
        {
            PlayerPrefs.SetInt(tipo + "contador", 0);
           
        }
}

    // Update is called once per frame
    void Update()
    {
        
        // The counter is read from PlayerPrefs on each access, so Reset's change shows on the next
        // frame; each array needs an entry at every counter value reached while this runs.
        TextoPregunta.text = pregunta[PlayerPrefs.GetInt(tipo + "contador")];
        TextoOpcion1.text = opcion1[PlayerPrefs.GetInt(tipo + "contador")];
        TextoOpcion2.text = opcion2[PlayerPrefs.GetInt(tipo + "contador")];
        TextoOpcion3.text = opcion3[PlayerPrefs.GetInt(tipo + "contador")];
        TextoOpcion4.text = opcion4[PlayerPrefs.GetInt(tipo + "contador")];
        imagenmostrar.sprite = imagenpregunta[PlayerPrefs.GetInt(tipo + "contador")];
        TEXTOCOINS.text = ixrelorCoins[PlayerPrefs.GetInt(tipo + "contador")] + " IXRELOR COINS";
        barratimer.GetComponent<Image>().fillAmount = fill;
        Textotiempo.text=TIEMPO.ToString();
        
       
        

    }
  
    public void Reset()
    {

        if(PlayerPrefs.GetInt(tipo+"contador")< limite-1)
        {

            correcto.SetActive(false);
            incorrecto.SetActive(false);
            pantallaActual.SetActive(false);
            // Disabling and then enabling the screen runs OnDisable and OnEnable on its components
            // before the next question appears.
            pantallaActual.SetActive(true);
           

            PlayerPrefs.SetInt(tipo + "contador", PlayerPrefs.GetInt(tipo + "contador")+ 1);

        }

       else
        {
            // Last question: with limite 5 this branch runs at counter 4 and moves it to 5. It
            // stores the coin total, stores 5 under the key tipo itself, and sends the total to
            // the server field named tipo.
            correcto.SetActive(false);
            incorrecto.SetActive(false);
           

            pantallaActual.SetActive(false);
            pantallaAbrir.SetActive(true);

            PlayerPrefs.SetInt(tipo + "contador", PlayerPrefs.GetInt(tipo + "contador") + 1);
            PlayerPrefs.SetInt(tipo + "viforcoins", totalViforcoins);
            PlayerPrefs.SetInt(tipo , PlayerPrefs.GetInt(tipo + "contador"));
            // Needs a Player-tagged object that carries Back4appConnectionSample; the server
            // update then runs asynchronously.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Back4appConnectionSample>().consultaregistro(tipo, totalViforcoins);
            Debug.Log(PlayerPrefs.GetInt(tipo + "contador"));
            Debug.Log(PlayerPrefs.GetInt(tipo + "tiempo"));



        }
    }
    public void seleecion1()
    {
        if (correcto.activeSelf || incorrecto.activeSelf) return;
        // The counter is read before Reset changes it, so the answer is judged against the
        // question on screen.
        if ("A" == opcionCorrecta[PlayerPrefs.GetInt(tipo + "contador")])
        {
            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo + "contador")];
            correcto.SetActive(true);
            // Clicks while the correct/incorrect overlay shows are ignored, so one Reset is
            // scheduled per question.
            Invoke("Reset", 0.2f);
        }
        else
        {
            incorrecto.SetActive(true);
            // A wrong answer adds no coins but still moves on after 0.2 seconds.
            Invoke("Reset", 0.2f);
        }

    }
    public void seleecion2()
    {
        // Same flow as seleecion1; only the letter differs (B here, C and D in the next two
        // methods).
        if (correcto.activeSelf || incorrecto.activeSelf) return;
        if ("B" == opcionCorrecta[PlayerPrefs.GetInt(tipo + "contador")])
        {
            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo + "contador")];
            correcto.SetActive(true);
            Invoke("Reset", 0.2f);
        }
        else
        {
            incorrecto.SetActive(true);
            Invoke("Reset", 0.2f);
        }
    }
    public void seleecion3()
    {
        if (correcto.activeSelf || incorrecto.activeSelf) return;
        if ("C" == opcionCorrecta[PlayerPrefs.GetInt(tipo + "contador")])
        {
            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo + "contador")];
            correcto.SetActive(true);
            Invoke("Reset", 0.2f);
        }
        else
        {
            incorrecto.SetActive(true);
            Invoke("Reset", 0.2f);
        }
    }
    public void seleecion4()
    {
        if (correcto.activeSelf || incorrecto.activeSelf) return;
        if ("D" == opcionCorrecta[PlayerPrefs.GetInt(tipo + "contador")])
        {
            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo + "contador")];
            correcto.SetActive(true);
            Invoke("Reset", 0.2f);
        }
        else
        {
            incorrecto.SetActive(true);
            Invoke("Reset", 0.2f);
        }
    }


}//class
