/*
 * Sends a survey by SMTP and reports the result in the texto label. enviar shows the loading panel
 * and calls SendEmailF one second later. SendEmailF builds the message from para, the saved email
 * (used as the subject) and the cuerpo text, and sends it synchronously. It then writes a success
 * or failure message, and Reset hides the panel.
 */
using UnityEngine;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.SceneManagement;

using System.ComponentModel;
using UnityEngine.UI;

public class EmailUnity : MonoBehaviour
{
	public string SenderEmail;
	public string SenderPassword;
	/// <summary>
	/// Host name passed to the SmtpClient constructor; this field has the same name as the type.
	/// </summary>
	public string SmtpClient;
	public int SmtpPort;
	public string para, mailenvio, password;
	public string[] adjuntos;
	public Text texto;
	public string contenido, correoinfo;
	public GameObject loading;
	public bool errormail;
	public Text titulo, cuerpo;
	public InputField bodymail;



	// Use this for initialization
	void Start () {
		Debug.Log (PlayerPrefs.GetString ("email"));
	}
	
	// Update is called once per frame
	void Update () {
		// The email saved by REGISTROQS becomes the mail subject.
		correoinfo = PlayerPrefs.GetString ("email");
	}
	public void enviar()
	{
		texto.text = "enviando encuesta..";
		loading.SetActive (true);
		Invoke ("SendEmailF", 1.0f);
	}
	public void Reset()
	{
		loading.SetActive (false);
		errormail = false;

	}
	public void Reset2()
	{
		texto.text = "no se pudo enviar su comentario por favor revise su conexion  a internet";
		loading.SetActive (false);
	}

	void SendEmailF()
	{
		MailMessage mail = new MailMessage();
		mail.From = new MailAddress ("encuestas@correo.example");
		mail.To.Add(para);
		mail.Subject = correoinfo;
		mail.Body =cuerpo.text;

		SmtpClient smtpServer = new SmtpClient(SmtpClient);
		smtpServer.Port = SmtpPort;
		smtpServer.Credentials = new NetworkCredential (SenderEmail, SenderPassword);
		smtpServer.EnableSsl = true;
		// Accepts the server certificate only when there are no SSL policy errors; this callback
		// is set process-wide on ServicePointManager.
		ServicePointManager.ServerCertificateValidationCallback = 
			delegate(object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		};
		try
		{
			// Blocks the calling thread until the send finishes or throws; only an SmtpException
			// sets errormail.
			smtpServer.Send(mail);
		}
		catch (SmtpException ex)
		{
			Debug.Log("Expection: \n" + ex.ToString());
			errormail = true;
		}
		// Reset clears errormail again, so each send starts with it false.
		if (errormail==false )
		{
			Debug.Log ("success");
			texto.text = "La encuesta se ha enviado correctamente..";
			Reset ();
		}
		else
		{
			Debug.Log ("ha ocurrido un error");
			texto.text = "no se ha podido enviar su encuesta por favor revise su conexion a internet";
			Reset ();
		}
	}
	 public void SampleCallback(object sender, AsyncCompletedEventArgs e)
	{
		if(e.Cancelled || e.Error != null)
		{
			Reset2();
		}
		else
		{
			
				Reset ();


			Debug.Log("Email sent");
		}
	}

}
