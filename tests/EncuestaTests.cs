/*
 * Drives the app's survey, garment and screen scripts in the shared scene built by Escenario, and
 * checks what they leave behind: status texts, mail files in the folder named by MAIL_DIR, a
 * texture on the cube's renderer, and which objects are active. Each test starts from
 * IniciarRegistrado, so PlayerPrefs already hold the user's email, country and speciality. The
 * tests then call the scripts' public methods directly and run frames with Cuadros or Hasta until
 * the background sending or download has finished.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EncuestaTests : Escenario
{
    /// <summary>
    /// Opens screen 4, runs one frame so it is shown, asserts each question p1..p14 is active, then
    /// picks option (i + vuelta) % 3 + 1. With vuelta 0, questions 1, 2 and 3 get options 2, 3 and
    /// 1, which the mail reads as Buena, Regular and Excelente. With vuelta 1, question 1 gets
    /// option 3 (Regular).
    /// </summary>
    static void ResponderEncuesta(int vuelta = 0)
    {
        Componente<openning>("menu").open(4);
        Cuadros(1);
        for (int i = 1; i <= 14; i++)
        {
            Assert.True(Activo("p" + i));
            Componente<botonencuesta>("p" + i + "_" + ((i + vuelta) % 3 + 1)).seleccionado();
        }
        Escribir("comentario", "Muy buen congreso");
        Componente<inputencuesta>("p15_enviar").seleccionado();
    }

    [Fact]
    public void EncuestaSeEnviaPorCorreoConRespuestasPaisYEspecialidad()
    {
        IniciarRegistrado();
        string carpeta = Environment.GetEnvironmentVariable("MAIL_DIR");
        int antes = Directory.GetFiles(carpeta).Length;
        ResponderEncuesta();
        Assert.Equal("enviando encuesta..", Texto("encuesta_estado"));
        Hasta(() => Texto("encuesta_estado") != "enviando encuesta..");

        Assert.Equal("La encuesta se ha enviado correctamente..", Texto("encuesta_estado"));
        Assert.False(Activo("enviando"));
        // The newest file by write time is taken as the mail just sent. Quoted-printable soft
        // breaks and encoded newlines are undone so that multi-line answers can be matched as
        // plain text.
        string Ultimo() => File.ReadAllText(Directory.GetFiles(carpeta).OrderBy(File.GetLastWriteTimeUtc).Last()).Replace("=\r\n", "").Replace("=0A", "\n");
        var correo = Ultimo();
        // Exactly one new file proves the survey was sent once.
        Assert.Equal(antes + 1, Directory.GetFiles(carpeta).Length);
        Assert.Contains("Subject: ana@congreso.example", correo);
        Assert.Contains("To: organizacion@congreso.example", correo);
        Assert.Contains("Pais: Ecuador\nEspecialidad: Pediatria\nPregunta 1: Buena\nPregunta 2: Regular\nPregunta 3: Excelente", correo);
        Assert.Contains("Pregunta 15: Muy buen congreso", correo);

        // Reset must come before the second pass, which checks that new answers replace the
        // earlier ones.
        Componente<ENCUESTA>("encuesta").Reset();
        ResponderEncuesta(1);
        Hasta(() => Texto("encuesta_estado") != "enviando encuesta..");
        Assert.Contains("Pais: Ecuador\nEspecialidad: Pediatria\nPregunta 1: Regular", Ultimo());
    }

    [Fact]
    public void CorreoQueNoSePuedeEnviarLoInforma()
    {
        IniciarRegistrado();
        // Port 9 is one the test expects no mail server to answer on, so the send fails.
        Componente<EmailUnity>("encuesta").SmtpPort = 9;
        ResponderEncuesta();
        Hasta(() => Texto("encuesta_estado") != "enviando encuesta..");

        Assert.Equal("no se ha podido enviar su encuesta por favor revise su conexion a internet", Texto("encuesta_estado"));
    }

    [Fact]
    public void PrendaAlAzarMuestraSuImagenEnElCubo()
    {
        IniciarRegistrado();
        EventoTests.SembrarPrendas();
        Componente<openning>("menu").open(5);
        Cuadros(1);
        Componente<RAMDON>("prendas").calling();
        Hasta(() => Componente<Renderer>("cubo").material.mainTexture != null);

        // The 3x2 size comes from the width and height fields of the Png header, read by the
        // stub's Texture2D.LoadImage.
        Assert.Equal((3, 2), (Componente<Renderer>("cubo").material.mainTexture.width, Componente<Renderer>("cubo").material.mainTexture.height));
        Assert.Equal(Png, Componente<RAMDON>("prendas").dato);

        var prendas = Componente<RAMDON>("prendas");
        // The texture is cleared first, so a null afterwards shows that this call assigned
        // nothing.
        prendas.cubo.GetComponent<Renderer>().material.mainTexture = null;
        prendas.tipo = "inferior";
        prendas.calling();
        var fin = DateTime.Now.AddSeconds(0.5);
        // Waits until count reaches zero and at least half a second has passed, so a late
        // assignment would still be seen.
        Hasta(() => prendas.count == 0 && DateTime.Now > fin);
        Assert.Null(prendas.cubo.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void PantallasYAyudantes()
    {
        IniciarRegistrado();
        Assert.Equal((800, 1280, true), (Screen.width, Screen.height, Screen.fullScreen));

        Componente<canvascontroller>("controlador").changuescreen(4);
        Assert.Equal(new[] { false, false, false, false, true }, Componente<canvascontroller>("controlador").canvas.Take(5).Select(c => c.activeSelf));
        Componente<cambio>("expositores").changue(1);
        Assert.True(Objeto("documentos").activeSelf && !Objeto("listaexpositores").activeSelf);
        Componente<retrieveexpositor>("expositores").mostrar(2);
        // mostrar(2) activates expositores_titulo3: the argument counts from 0 and the names count
        // from 1.
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(i => Objeto("expositores_titulo" + i).activeSelf));

        var lista = Componente<togle>("menu");
        // Each changue call swaps which of lista1 and lista2 is active.
        lista.changue();
        Assert.True(Objeto("lista1").activeSelf && !Objeto("lista2").activeSelf);
        lista.changue();
        Assert.True(!Objeto("lista1").activeSelf && Objeto("lista2").activeSelf);

        Componente<openning>("menu").open(2);
        Componente<cerrar>("puntajes").cerrando();
        Assert.False(Objeto("puntajes").activeSelf);

        Componente<canvascontroller>("controlador").changuescreen(0);
        var copia = UnityEngine.Object.Instantiate(Componente<retrieve>("eventos").prefab);
        copia.transform.parent = Componente<retrieve>("eventos").padre;
        // The stub's parent setter leaves localScale alone, so the 1 expected after the frame must
        // be set by a script.
        copia.transform.localScale = new Vector3(2, 2, 2);
        Cuadros(1);
        Assert.Equal(1, copia.transform.localScale.x);

        Componente<closeapp>("controlador").closingapp();
        // Motor.terminado is the flag the stub's Application.Quit sets.
        Assert.True(Motor.terminado);
    }
}
