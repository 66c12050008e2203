/*
 * Checks a local registration form and saves the user, code and email to PlayerPrefs. The fields
 * are checked in the order usuario, codigo, email, confirmEmail, and the first empty one is
 * reported in the debug label. The two email entries must match exactly. evento is raised once the
 * data is saved, and also on later starts when a user key already exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class REGISTROQS : MonoBehaviour {

    public InputField usuario;
    public InputField codigo;
    public InputField email;
    public InputField confirmEmail;
    public Text debug;
    public UnityEvent evento;

    // Use this for initialization
    void Start () {
		// Any earlier save of "user", including the one made by Back4appConnectionSample's
		// registration, skips this form.
		if(PlayerPrefs.HasKey("user"))
        {
            evento.Invoke();
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void registrar()
    {
        if(usuario.text!=string.Empty)
        {
            if(codigo.text!=string.Empty)
            {
                if(email.text!=string.Empty)
                {
                    if(confirmEmail.text!=string.Empty)
                    {
                        // Plain ordinal string equality, so two values that differ only in letter
                        // case don't match.
                        if(email.text==confirmEmail.text)
                        {
                            PlayerPrefs.SetString("user", usuario.text);
                            PlayerPrefs.SetString("code", codigo.text);
                            PlayerPrefs.SetString("email", email.text);
                            debug.text = "usuario registrado ";
                            evento.Invoke();

                            
                        }
                        else
                        {
                            debug.text = "los campos email y confirmar email deben coincidir";
                        }
                    }
                    else
                    {
                        debug.text = "el campo confirmar email no puede estar vacio";
                    }
                }
                else
                {
                    debug.text = "el campo email no puede estar vacio";
                }
            }
            else
            {
                debug.text = "el campo codigo no puede estar vacio";
            }
        }
        else {
            debug.text = "el campo usuario no puede estar vacio";
        }
    }
}
