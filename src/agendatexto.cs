/*
 * One row of the agenda list: it shows its two strings and can delete its own record from the
 * Parse class named by the current event. borrando shows the shared loading panel and runs the
 * lookup and the delete off the main thread, setting borrado on every outcome. Update then hides
 * the panel and asks retrieveagenda to reload this row's day.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;

public class agendatexto : MonoBehaviour {



    public Text texto1;
    public Text texto2;
    public string strin1;
    public string strin2;
    public string dia;
    public string objectid;
    public GameObject recibiendo;
    public bool borrado;
    public GameObject loading;
    // Use this for initialization
    void Start () {

        recibiendo = GameObject.FindGameObjectWithTag("canvas_agenda");
       // Borrows the loading panel of the retrieveagenda on the canvas_agenda object, so both show
       // the same panel.
       loading = recibiendo.GetComponent<retrieveagenda>().loading;


        }
	
	// Update is called once per frame
	void Update ()
    {
        // Resets the local scale to 1 on each frame, undoing any scale the row picked up when it
        // was parented.
        transform.localScale = new Vector3(1, 1, 1);
        texto1.text = strin1;
        texto2.text = strin2;
        if(borrado==true)
        {
            borrado = false;
            loading.SetActive(false);
            recibiendo.GetComponent<retrieveagenda>().reset(dia);

        }
	}
    public void borrando()
    {
        loading.SetActive(true);
        Debug.Log("eliminando");
        // This is the same class that retrieveagenda.reset queries, since both read the "evento"
        // key.
        var query = new ParseQuery<ParseObject>(PlayerPrefs.GetString("evento"));


        query.GetAsync(objectid).ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                borrado=true;
            }
            else
            {

                // Delete, and wait for it before the outcome is read
                var task = t.Result.DeleteAsync();
                System.Threading.SpinWait.SpinUntil(() => task.IsCompleted);


                if (task.IsFaulted || task.IsCanceled)
                {
                    foreach (var e in task.Exception.InnerExceptions)
                    {

                        Debug.Log("no se ha podido borrar el objeto");
                        borrado = true;

                        
                    }
                }
                else
                {
                    Debug.Log("objeto borrado");
                    borrado=true;
                }


            }
        });

    }
}//class
