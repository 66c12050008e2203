/*
 * Exercises the event screens end to end against the Parse backend: the event list and its
 * selection, creating events, agenda blocks, questions and speakers, and uploading photos and
 * PDFs. Each test seeds rows with Guardar, drives the UI components by calling their public
 * methods, and then checks both the scene and the stored rows. Tests use Hasta for work that
 * completes asynchronously and Cuadros for a fixed number of frames. The selected event's name is
 * kept in the "evento" PlayerPrefs key, and that same name is used as the Parse class that holds
 * its agenda, speaker and document rows.
 */
using System;
using System.IO;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventoTests : Escenario
{
    /// <summary>A registered user who chose the event of that name from the list.</summary>
    static string ElegirEvento()
    {
        string evento = Unico("Congreso");
        IniciarRegistrado();
        PlayerPrefs.SetString("evento", evento);
        return evento;
    }

    /// <summary>
    /// Screen switcher shared by the tests; changuescreen takes a screen index, and the indices
    /// used here are 2 agenda, 3 new block, 4 speakers, 5 new speaker, 7 new event and 8 question.
    /// </summary>
    static canvascontroller Pantallas => Componente<canvascontroller>("controlador");

    [Fact]
    public void EventosSeListanYElegirUnoAbreSuMenuYSuDescarga()
    {
        string evento = Unico("Congreso");
        IniciarRegistrado();
        Guardar("eventos", ("nombre_evento", evento), ("fecha_evento", new DateTime(2019, 3, 4)), ("link_descarga", "http://docs.example/" + evento));
        // Besides the wanted event, this adds one row with no date and twenty dated ones, so the
        // list has at least 22 rows; the wanted button must still appear among them.
        Guardar("eventos", ("nombre_evento", "Sin fecha"));
        for (int i = 0; i < 20; i++)
        {
            Guardar("eventos", ("nombre_evento", "Futuro"), ("fecha_evento", new DateTime(2030, 1, 1)), ("link_descarga", "http://docs.example/"));
        }
        Componente<openning>("menu").open(6);
        Componente<retrieve>("eventos").reset();
        // The list loads asynchronously, so the test waits until a button whose texto matches the
        // unique name exists before picking it.
        Hasta(() => Escena.Todos().Any(o => o.GetComponent<botoneventos>()?.texto == evento));
        var boton = Escena.Todos().Select(o => o.GetComponent<botoneventos>()).First(b => b?.texto == evento);
        Assert.Equal(evento, boton.textoboton.text);

        // Selecting the button must store the name, switch from the list to the event menu, and
        // make the download open the stored link_descarga.
        boton.seleccion();
        Cuadros(2);
        Assert.Equal(evento, PlayerPrefs.GetString("evento"));
        Assert.True(Activo("menuevento"));
        Assert.False(Activo("eventos"));
        Componente<downloaddocs>("menuevento").download();
        Assert.Equal("http://docs.example/" + evento, Application.urlAbierta);
    }

    [Fact]
    public void NuevoEventoSeGuardaConSuFechaYVuelveALaListaRecargada()
    {
        IniciarRegistrado();
        Pantallas.changuescreen(7);
        Cuadros(1);
        var subir = Componente<eventoupload>("eventonuevo");
        // The assertion expects 2019-02-28, which traces as follows: plusmes moves to February,
        // minusday wraps the day back into February's last day, 28, and plusyear moves 2018 to
        // 2019.
        subir.plusmes();
        subir.minusday();
        subir.plusyear();
        string evento = Unico("Congreso");
        Escribir("ev_nombre", evento);
        Escribir("ev_link", "http://docs.example/programa.pdf");
        subir.callupload();
        // After saving, the form returns to the event list and reloads it, so the wait requires
        // both the list screen and the new button.
        Hasta(() => Activo("eventos") && Escena.Todos().Any(o => o.GetComponent<botoneventos>()?.texto == evento));

        var fila = Filas("eventos", "nombre_evento", evento).Single();
        Assert.Equal(new DateTime(2019, 2, 28), fila["fecha_evento"]);
        Assert.Equal("http://docs.example/programa.pdf", fila["link_descarga"]);
        // A cleared name field shows that the form resets after a successful upload.
        Assert.Equal("", Componente<InputField>("ev_nombre").text);
    }

    [Fact]
    public void FechasDelNuevoEventoRespetanLosMesesYElAnoMinimo()
    {
        IniciarRegistrado();
        var subir = Componente<eventoupload>("eventonuevo");
        // Going down from the first day wraps to 31. The following plusmes to February clamps the
        // day to 28, and plusday then wraps it to 1.
        subir.minusday();
        Assert.Equal(31, subir.dia);
        subir.plusmes();
        Assert.Equal((2, 28), (subir.mes, subir.dia));
        subir.plusday();
        Assert.Equal(1, subir.dia);
        subir.minusmes();
        subir.minusmes();
        Assert.Equal(12, subir.mes);
        // The year starts at 2018, as the sibling test's 2019 after one plusyear implies, so
        // minusyear staying at 2018 checks the lower bound.
        subir.minusyear();
        Assert.Equal(2018, subir.ano);
    }

    [Fact]
    public void AgendaMuestraLasHorasDelEventoYBorrarUnBloqueLoQuita()
    {
        string evento = ElegirEvento();
        // Only rows of day "1" that have both hour and minute should be listed, in hour order, so
        // the day-2 row, the row without min_agenda, the speaker row and the row in the other
        // "evento" class are all expected to be left out.
        Guardar(evento, ("hora_agenda", 0), ("min_agenda", 2), ("accion_agenda", "Apertura"), ("dia", "1"));
        Guardar(evento, ("hora_agenda", 9), ("min_agenda", 5), ("accion_agenda", "Registro"), ("dia", "1"));
        Guardar(evento, ("hora_agenda", 10), ("min_agenda", 0), ("accion_agenda", "Del dia 2"), ("dia", "2"));
        Guardar(evento, ("hora_agenda", 12), ("min_agenda", 30), ("accion_agenda", "Almuerzo"), ("dia", "1"));
        Guardar(evento, ("hora_agenda", 14), ("min_agenda", 0), ("accion_agenda", "Clausura"), ("dia", "1"));
        Guardar(evento, ("hora_agenda", 11), ("accion_agenda", "Sin minutos"), ("dia", "1"));
        Guardar(evento, ("nombre_expositor", "no es agenda"));
        Guardar("evento", ("hora_agenda", 8), ("min_agenda", 0), ("accion_agenda", "De otro evento"), ("dia", "1"));
        Pantallas.changuescreen(2);
        Componente<retrieveagenda>("agenda").reset("1");
        // The "#4" suffix marks the fourth clone, so this waits until four agenda rows exist.
        Hasta(() => Objeto("boton_agenda(Clone)#4") != null);

        var filas = Escena.Todos().Select(o => o.GetComponent<agendatexto>()).Where(a => a != null).ToList();
        // Hours are shown on a 12-hour clock: 0:02 becomes "12:02 am", 12:30 becomes "12:30 pm"
        // and 14:00 becomes "2:00 pm".
        Assert.Equal(new[] { "Apertura 12:02 am", "Registro 9:05 am", "Almuerzo 12:30 pm", "Clausura 2:00 pm" }, filas.Select(a => a.texto1.text + " " + a.texto2.text));
        Assert.Equal(evento, Texto("agenda_evento"));

        // Deleting Almuerzo, the third row, must remove it from the screen and from storage: the
        // day-"1" rows go from five (including "Sin minutos") to four.
        filas[2].borrando();
        Hasta(() => Objeto("boton_agenda(Clone)#4") == null && Objeto("boton_agenda(Clone)#3") != null);
        Assert.Equal(new[] { "Apertura", "Registro", "Clausura" }, Escena.Todos().Select(o => o.GetComponent<agendatexto>()?.strin1).Where(t => t != null));
        Assert.Equal(4, Filas(evento, "dia", "1").Count);
    }

    [Fact]
    public void NuevoBloqueSeGuardaYApareceEnLaAgenda()
    {
        string evento = ElegirEvento();
        Pantallas.changuescreen(3);
        Cuadros(1);
        var bloque = Componente<agendaupload>("agendanueva");
        // The hour starts at 0, so ten plushora calls give 10. minusminuto wraps the minute from 0
        // to 59, giving the expected "10:59 am".
        for (int i = 0; i < 10; i++)
        {
            bloque.plushora();
        }
        bloque.minusminuto();
        Escribir("bloque", "Conferencia");
        bloque.callupload();
        Hasta(() => Activo("agenda") && Objeto("boton_agenda(Clone)") != null);

        Assert.Equal("10:59 am", Componente<agendatexto>("boton_agenda(Clone)").texto2.text);
        Assert.Equal("1", Filas(evento, "accion_agenda", "Conferencia").Single()["dia"]);
        // The hour returns to 0 after the upload, so the form is reset for the next block.
        Assert.Equal(0, bloque.hora);
    }

    [Fact]
    public void HoraYMinutoDelBloqueDanLaVuelta()
    {
        IniciarRegistrado();
        var bloque = Componente<agendaupload>("agendanueva");
        // Both counters wrap in both directions: going down from 0 gives 23 and 59, and going up
        // from there returns to 0.
        bloque.minushorahora();
        bloque.minusminuto();
        Assert.Equal((23, 59), (bloque.hora, bloque.minuto));
        bloque.plushora();
        bloque.plusmin();
        Assert.Equal((0, 0), (bloque.hora, bloque.minuto));
    }

    [Fact]
    public void PreguntaAlPanelistaSeGuardaConPaisYEspecialidad()
    {
        IniciarRegistrado();
        Pantallas.changuescreen(8);
        string pregunta = Unico("Dosis? ");
        Escribir("preg_texto", pregunta);
        Escribir("preg_expositor", "Dra Lopez");
        Componente<canvaspregunta>("pregunta").callupload();
        Hasta(() => Texto("preg_mensaje") == "Pregunta enviada al panelista");

        var fila = Filas("evento", "pregunta_pregunta", pregunta).Single();
        // Country and specialty are not typed here, so they come from the state IniciarRegistrado
        // leaves. Questions are saved in the fixed "evento" class, not in the class of the
        // selected event.
        Assert.Equal(("Ecuador", "Pediatria", "Dra Lopez"), ((string)fila["pais"], (string)fila["especialidad"], (string)fila["expositor_pregunta"]));
        Assert.Equal("", Componente<InputField>("preg_texto").text);
    }

    [Fact]
    public void ExpositoresSeListanConFotoSusDetallesSeVenYSePuedenBorrar()
    {
        string evento = ElegirEvento();
        var foto = new ParseFile("foto.png", Png);
        foto.SaveAsync().Wait();
        // The test image is 3 pixels wide, which the sprite width checks below rely on. The second
        // row has no imagencurriculo.
        Guardar(evento, ("nombre_expositor", "Dra Lopez"), ("titulo_expositor", "Cardiologa"), ("contenido_expositor", "Jefa de servicio"), ("imagencurriculo", foto));
        Guardar(evento, ("nombre_expositor", "Sin foto"));
        Pantallas.changuescreen(4);
        Componente<retrieveexpositor>("expositores").reset();
        // The photo is downloaded after the button is created, so the test waits for the sprite
        // itself, not just for the button.
        Hasta(() => Componente<botoexpositor>("boton_expositor(Clone)")?.imagendoctor.sprite != null);
        var boton = Componente<botoexpositor>("boton_expositor(Clone)");
        Assert.Equal(("Dra Lopez", "Cardiologa", 3), (boton.nombretexto.text, boton.titulotexto.text, boton.imagendoctor.sprite.texture.width));

        boton.mostrardetalles();
        Hasta(() => Componente<Image>("detalle_foto").sprite?.texture.width == 3);
        Assert.Equal(("Dra Lopez", "Cardiologa", "Jefa de servicio"), (Texto("detalle_nombre"), Texto("detalle_titulo"), Texto("detalle_contenido")));

        // The details view replaced the list, so the test switches back to the speakers screen
        // before deleting.
        Pantallas.changuescreen(4);
        Cuadros(1);
        boton.borrando();
        // Deletion is complete once one row is left and the list's loading indicator is off. The
        // row without a photo is expected to leave no button behind.
        Hasta(() => Filas(evento).Count == 1 && !Componente<retrieveexpositor>("expositores").loading.activeSelf);
        Assert.Null(Objeto("boton_expositor(Clone)"));
    }

    [Fact]
    public void NuevoExpositorSubeSuFotoYApareceEnLaLista()
    {
        string evento = ElegirEvento();
        string ruta = Path.GetTempFileName();
        File.WriteAllBytes(ruta, Png);
        Pantallas.changuescreen(5);
        Cuadros(1);
        // loadfoto reads the image from the path stored under "ruta".
        PlayerPrefs.SetString("ruta", ruta);
        var subir = Componente<photo>("expositornuevo");
        subir.loadfoto();
        Escribir("exp_nombre", "Dr Ruiz");
        Escribir("exp_titulo", "Pediatra");
        Escribir("exp_contenido", "Profesor");
        subir.subir();
        Hasta(() => Activo("expositores") && Objeto("boton_expositor(Clone)") != null);

        var fila = Filas(evento).Single();
        Assert.Equal("Dr Ruiz", fila["nombre_expositor"]);
        // The stored file is fetched back from its URL and compared byte for byte with the source
        // image.
        Assert.Equal(Png, new System.Net.Http.HttpClient().GetByteArrayAsync(fila.Get<ParseFile>("imagencurriculo").Url).Result);
        Assert.Equal("expositor sincronizado", Texto("exp_mensaje"));
    }

    [Fact]
    public void NuevoDocumentoPdfSeSubeComoArchivoDelEvento()
    {
        string evento = ElegirEvento();
        string ruta = Path.GetTempFileName();
        File.WriteAllText(ruta, "%PDF-1.4 programa");
        Pantallas.changuescreen(5);
        Cuadros(1);
        PlayerPrefs.SetString("ruta", ruta);
        var subir = Componente<photo>("expositornuevo");
        subir.loadpdf();
        // loadpdf shows the chosen path in exp_archivo; the stored ParseFile name is then expected
        // to end in "doc.pdf".
        Assert.Equal(ruta, Texto("exp_archivo"));
        Escribir("exp_nombre", "Programa");
        subir.subirpdf();
        Hasta(() => Filas(evento).Any());

        var fila = Filas(evento).Single();
        Assert.Equal("Programa", fila["nombre_doc"]);
        Assert.EndsWith("doc.pdf", fila.Get<ParseFile>("documento").Name);
    }

    [Fact]
    public void GuardarSinConexionMuestraElErrorYQuitaLaEspera()
    {
        SinConexion(() =>
        {
            Iniciar();
            // All the forms live in one scene, so every field is filled once before the loop
            // switches between them.
            Escribir("ev_nombre", "Congreso");
            Escribir("ev_link", "http://docs.example/programa.pdf");
            Escribir("bloque", "Apertura");
            Escribir("preg_texto", "Dosis?");
            Escribir("preg_expositor", "Dra Lopez");
            // For each form, the tuple gives its screen index, its upload method, its message
            // label and its waiting indicator.
            foreach (var (pantalla, subir, mensaje, espera) in new (int, Action, string, string)[]
            {
                (7, Componente<eventoupload>("eventonuevo").callupload, "ev_mensaje", "guardandoevento"),
                (3, Componente<agendaupload>("agendanueva").callupload, "bloque_mensaje", "guardandobloque"),
                (8, Componente<canvaspregunta>("pregunta").callupload, "preg_mensaje", "enviandopregunta"),
            })
            {
                Pantallas.changuescreen(pantalla);
                subir();
                // The failure message must start with the parselogin prefix, end with the
                // ConnectionFailed code, and leave the waiting indicator hidden.
                Hasta(() => Texto(mensaje).EndsWith("error code: ConnectionFailed"));
                Assert.StartsWith("parselogin: error message", Texto(mensaje));
                Assert.False(Activo(espera));
            }
        });
    }

    [Fact]
    public void FormulariosDelPersonalExigenSusCampos()
    {
        IniciarRegistrado();
        var evento = Componente<eventoupload>("eventonuevo");
        // Each form validates one field at a time: filling the field named in a message makes the
        // next call report the following empty field.
        evento.callupload();
        Assert.Equal("el campo nombre del evento no puedes estar vacio.", Texto("ev_mensaje"));
        Escribir("ev_nombre", "X");
        evento.callupload();
        Assert.Equal("el campo link de descargano puede estar vacio", Texto("ev_mensaje"));

        Componente<agendaupload>("agendanueva").callupload();
        Assert.Equal("el titulo del bloque no puede estar vacio.", Texto("bloque_mensaje"));

        var pregunta = Componente<canvaspregunta>("pregunta");
        pregunta.callupload();
        Assert.Equal("El campo PREGUNTA no puede estar vacio.", Texto("preg_mensaje"));
        Escribir("preg_texto", "X");
        pregunta.callupload();
        Assert.Equal("El campo expositor no puede estar vacio.", Texto("preg_mensaje"));

        var foto = Componente<photo>("expositornuevo");
        foto.subir();
        Assert.Equal("por favor añada una imagen", Texto("exp_mensaje"));
        // Setting cargado skips the missing-image check, so the loop can reach the text-field
        // messages in order.
        foto.cargado = true;
        foreach (var (campo, nombre) in new[] { ("exp_nombre", "nombre"), ("exp_titulo", "titulo"), ("exp_contenido", "contenido") })
        {
            foto.subir();
            Assert.Equal("el campo " + nombre + " no puede estar vacio", Texto("exp_mensaje"));
            Escribir(campo, "X");
        }
    }

    [Fact]
    public void LimiteDePrendasSinVersionProYCamaraDeNuevo()
    {
        IniciarRegistrado();
        SembrarPrendas();
        Pantallas.changuescreen(5);
        Cuadros(1);
        var foto = Componente<photo>("expositornuevo");
        foto.consulta();
        // consulta counts the seeded garments asynchronously; five or more reach the limit that
        // revisar reports.
        Hasta(() => foto.count >= 5);
        foto.revisar();
        Assert.StartsWith("has alcanzado el limite de prendas", Texto("exp_mensaje"));

        // With the renderer turned off first, repeat has to hide menufoto, enable the renderer
        // again and restart the webcam texture.
        foto.GetComponent<Renderer>().enabled = false;
        foto.repeat();
        Assert.False(Objeto("menufoto").activeSelf);
        Assert.True(foto.GetComponent<Renderer>().enabled);
        Assert.True(((WebCamTexture)foto.GetComponent<Renderer>().material.mainTexture).isPlaying);
    }

    /// <summary>
    /// Tops up the "prendas" rows with categoria "evento" and tipo "superior" to five. The loop
    /// starts at the current count, so it adds only the missing rows, and adds none when five or
    /// more already exist.
    /// </summary>
    internal static void SembrarPrendas()
    {
        for (int i = ParseObject.GetQuery("prendas").WhereEqualTo("categoria", "evento").WhereEqualTo("tipo", "superior").CountAsync().Result; i < 5; i++)
        {
            Guardar("prendas", ("categoria", "evento"), ("tipo", "superior"), ("prendaimagenbyte", Png));
        }
    }
}
