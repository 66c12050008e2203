// The app's scene, built in code as the Unity editor and its inspector would hold it: every
// component of src on its screen, fields wired, and the short data the inspector keeps (a quiz,
// the survey screens and mail template, month lengths, list sizes). The tests build it too.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Escena
{
    /// <summary>
    /// Fifteen tokens, one for each survey question in order. The mail template below pairs them by
    /// index with preguntastextos, so this array must not be longer than the 15 question texts, or
    /// the index would run past the end of that array.
    /// </summary>
    public static readonly string[] Placeholders = { "respuestacero", "respuestauno", "respuestados", "respuestatres", "respuestacuatro", "respuestacinco", "respuestaseis", "respuestasiete", "respuestaocho", "respuestanueve", "respuestadiez", "respuestaonce", "respuestadoce", "respuestatrece", "respuestacatorce" };

    /// <summary>
    /// Parents the new object before setting its active state, so a child made under an inactive
    /// parent is inactive in the hierarchy even when activo is true. A tag is set only when one is
    /// passed; with null, the object keeps the tag it was created with.
    /// </summary>
    static GameObject Obj(string nombre, GameObject padre = null, bool activo = true, string tag = null)
    {
        var go = new GameObject(nombre);
        go.transform.parent = padre?.transform;
        go.SetActive(activo);
        go.tag = tag ?? go.tag;
        return go;
    }

    /// <summary>
    /// Adds a child object holding a Text component and fills it with the given string, which is
    /// empty when none is passed.
    /// </summary>
    static Text Texto(GameObject padre, string nombre, string texto = "")
    {
        var t = Obj(nombre, padre).AddComponent<Text>();
        t.text = texto;
        return t;
    }

    static InputField Campo(GameObject padre, string nombre) => Obj(nombre, padre).AddComponent<InputField>();

    /// <summary>
    /// Makes four objects named prefijo_titulo1 to prefijo_titulo4 under padre, and only the first
    /// starts active. For example, "eventos" gives eventos_titulo1 active and eventos_titulo2 to
    /// eventos_titulo4 hidden.
    /// </summary>
    static GameObject[] Titulos(GameObject padre, string prefijo) => Enumerable.Range(1, 4).Select(i => Obj(prefijo + "_titulo" + i, padre, i == 1)).ToArray();

    /// <summary>Builds the scene; the frames that Motor.Cuadro runs start it.</summary>
    public static void Construir()
    {
        // Runs before any object is created, so every object below is made after the reset. This
        // matters because the build can run more than once.
        Motor.Reiniciar();

        // prefabs of the three lists
        var botonEvento = GameObject.Prefab("boton_evento");
        // Each list prefab gets a tag equal to its name and the child Texts its item component
        // writes to. retrieve, retrieveagenda and retrieveexpositor receive these prefabs below.
        botonEvento.tag = "boton_evento";
        var be = botonEvento.AddComponent<botoneventos>();
        be.textoboton = Texto(botonEvento, "texto");
        botonEvento.AddComponent<botonevento>();
        botonEvento.AddComponent<escalador>();
        botonEvento.AddComponent<Button>();

        var botonAgenda = GameObject.Prefab("boton_agenda");
        botonAgenda.tag = "boton_agenda";
        var ba = botonAgenda.AddComponent<agendatexto>();
        ba.texto1 = Texto(botonAgenda, "accion");
        ba.texto2 = Texto(botonAgenda, "hora");

        var botonExpositor = GameObject.Prefab("boton_expositor");
        botonExpositor.tag = "boton_expositor";
        var bx = botonExpositor.AddComponent<botoexpositor>();
        bx.imagendoctor = Obj("foto", botonExpositor).AddComponent<Image>();
        bx.nombretexto = Texto(botonExpositor, "nombre");
        bx.titulotexto = Texto(botonExpositor, "titulo");

        // the app: Parse set-up, screens and the player
        var controlador = Obj("controlador", tag: "canvascontroller");
        // This one object carries the app-wide components. It is also handed to registroIron,
        // agendaupload, photo and eventoupload further down as their controller reference.
        var cc = controlador.AddComponent<canvascontroller>();
        controlador.AddComponent<signin>().texto = Texto(controlador, "estado");
        controlador.AddComponent<resolucion>();
        controlador.AddComponent<closeapp>();
        controlador.AddComponent<abriendo>();
        controlador.AddComponent<ejemplo>();
        controlador.AddComponent<encuesta>();
        controlador.AddComponent<radio>();
        controlador.AddComponent<scoreshowing>();

        // The menu starts hidden. registro and the server sign-up open it later through their
        // pantallaabrir fields.
        var menu = Obj("menu", activo: false);
        // jugador's input fields and screens are wired further down, once registroServidor exists.
        var jugador = Obj("jugador", tag: "Player").AddComponent<Back4appConnectionSample>();
        // One notice per kind, each with a hidden panel that holds its message. For example,
        // "correcto" gives avisocorrecto, panelcorrecto and a Text reading "Operacion realizada".
        foreach (var kind in new[] { "correcto", "error" })
        {
            var aviso = Obj("aviso" + kind).AddComponent<updatingcloser>();
            aviso.kind = kind;
            aviso.estapantalla = Obj("panel" + kind, aviso.gameObject, false);
            Texto(aviso.estapantalla, "mensaje" + kind, kind == "correcto" ? "Operacion realizada" : "Ha ocurrido un error");
        }

        // sign-up chain: REGISTROQS, then country and specialty, then name and cedula, then the menu
        var registroqs = Obj("registroqs");
        // Only registroqs starts active, so the sign-up chain always begins at its first step.
        var registroiron = Obj("registroiron", activo: false);
        var registroLocal = Obj("registro", activo: false);
        var qs = registroqs.AddComponent<REGISTROQS>();
        qs.usuario = Campo(registroqs, "qs_usuario");
        qs.codigo = Campo(registroqs, "qs_codigo");
        qs.email = Campo(registroqs, "qs_email");
        qs.confirmEmail = Campo(registroqs, "qs_confirmar");
        qs.debug = Texto(registroqs, "qs_mensaje");
        // A new UnityEvent replaces whatever the field held. Its single listener hides this step
        // and shows the country and specialty step.
        qs.evento = new UnityEngine.Events.UnityEvent();
        qs.evento.AddListener(() => { registroqs.SetActive(false); registroiron.SetActive(true); });

        var iron = registroiron.AddComponent<registroIron>();
        iron.canvascontorller = controlador;
        // Three countries and three specialties for the two Dropdowns below. The pick command in
        // Program sets a Dropdown's value by index.
        iron.pais = new[] { "Colombia", "Ecuador", "Peru" };
        iron.especialidad = new[] { "Cardiologia", "Pediatria", "Neurologia" };
        iron.paises = Obj("paises", registroiron).AddComponent<Dropdown>();
        iron.especialidades = Obj("especialidades", registroiron).AddComponent<Dropdown>();
        // Same pattern as above: on completion this step hides itself and shows the name and
        // cedula screen.
        iron.evento = new UnityEngine.Events.UnityEvent();
        iron.evento.AddListener(() => { registroiron.SetActive(false); registroLocal.SetActive(true); });

        // registro closes its own screen and opens the menu, which ends the chain.
        var reg = registroLocal.AddComponent<registro>();
        reg.nombre = Campo(registroLocal, "nombre");
        reg.cedula = Campo(registroLocal, "cedula");
        reg.pantallacerrar = registroLocal;
        reg.pantallaabrir = menu;

        // the menu and the screens it opens
        menu.AddComponent<nombre>().nombretexto = Texto(menu, "usuario_nombre");
        // togle switches between two lists; lista1 starts shown and lista2 hidden.
        var tg = menu.AddComponent<togle>();
        tg.lista1 = Obj("lista1", menu);
        tg.lista2 = Obj("lista2", menu, false);
        var botonTrivia = Obj("botontrivia1", menu);
        // The trivia id "trivia1" and the limit of 3 appear again in unlocking, BASEDEDATOS and
        // puntaje below. The same string is given to each, and 3 matches the three questions of
        // the quiz.
        var bt = botonTrivia.AddComponent<botontrivia>();
        bt.trivia = "trivia1";
        bt.limite = 3;
        bt.botontriviab = botonTrivia.AddComponent<Button>();
        var desbloqueo = Obj("desbloqueo1", activo: false);
        // Tapping the trivia button can close the menu and open the unlock screen through this
        // OPEN.
        var abrirTrivia = botonTrivia.AddComponent<OPEN>();
        abrirTrivia.cerrarCanvas = menu;
        abrirTrivia.AbrirCanvas = desbloqueo;

        var registroServidor = Obj("registroservidor", activo: false);
        // These server sign-up fields live on their own hidden screen. On it, errorregistro is a
        // hidden notice with cerrar. pantallaabrir2 is a second hidden notice reading "Puntajes
        // sincronizados".
        jugador.nombre = Campo(registroServidor, "srv_nombre");
        jugador.cedula = Campo(registroServidor, "srv_cedula");
        jugador.botonresgitro = Obj("botonregistro", registroServidor).AddComponent<Button>();
        jugador.errorregistro = Obj("errorregistro", registroServidor, false);
        jugador.errorregistro.AddComponent<cerrar>();
        Texto(jugador.errorregistro, "errorregistro_texto", "No se ha podido registrar el usuario");
        jugador.pantallacerrar = registroServidor;
        jugador.pantallaabrir = menu;
        jugador.pantallaabrir2 = Obj("sincronizado", activo: false);
        jugador.pantallaabrir2.AddComponent<cerrar>();
        Texto(jugador.pantallaabrir2, "sincronizado_texto", "Puntajes sincronizados");

        // trivia 1: unlock screen, quiz and result
        var trivia = Obj("trivia1", activo: false);
        var resultado = Obj("resultado1", activo: false);
        // unlocking gets the trivia id, the code field, trivia as the screen to open, and menu and
        // desbloqueo itself as the screens to close. It also gets a hidden errorclave notice with
        // cerrar and the message "Codigo incorrecto".
        var un = desbloqueo.AddComponent<unlocking>();
        un.tipotrivia = "trivia1";
        un.contraseña = Campo(desbloqueo, "clave");
        un.pantallaabrir = trivia;
        un.pantallacerrar = menu;
        un.estapantalla = desbloqueo;
        un.pantallaIncorrecta = Obj("errorclave", desbloqueo, false);
        un.pantallaIncorrecta.AddComponent<cerrar>();
        Texto(un.pantallaIncorrecta, "errorclave_texto", "Codigo incorrecto");

        // The quiz data are parallel arrays, one entry per question. If the letters A to D are
        // read as opcion1 to opcion4, opcionCorrecta picks Corazon for question 1, 70-100 for
        // question 2 and D for question 3. Each question has its own coin value: 10, 20 and 30.
        var q = trivia.AddComponent<BASEDEDATOS>();
        q.tipo = "trivia1";
        q.limite = 3;
        q.pregunta = new[] { "Organo que bombea la sangre", "Glucosa normal en ayunas (mg/dL)", "Vitamina que se forma con el sol" };
        q.opcion1 = new[] { "Corazon", "40-60", "A" };
        q.opcion2 = new[] { "Higado", "140-200", "D" };
        q.opcion3 = new[] { "Rinon", "70-100", "C" };
        q.opcion4 = new[] { "Pulmon", "250-300", "B12" };
        q.opcionCorrecta = new[] { "A", "C", "B" };
        q.ixrelorCoins = new[] { 10, 20, 30 };
        // Three slots, all null, so every question has an entry but no picture.
        q.imagenpregunta = new Sprite[3];
        q.TIEMPO = 30;
        q.imagenmostrar = Obj("trivia_imagen", trivia).AddComponent<Image>();
        q.TextoPregunta = Texto(trivia, "trivia_pregunta");
        q.TextoOpcion1 = Texto(trivia, "trivia_opcion1");
        q.TextoOpcion2 = Texto(trivia, "trivia_opcion2");
        q.TextoOpcion3 = Texto(trivia, "trivia_opcion3");
        q.TextoOpcion4 = Texto(trivia, "trivia_opcion4");
        q.Textotiempo = Texto(trivia, "trivia_tiempo");
        q.TEXTOCOINS = Texto(trivia, "trivia_coins");
        q.barratimer = Obj("trivia_barra", trivia);
        q.barratimer.AddComponent<Image>();
        q.pantallaActual = trivia;
        q.pantallaAbrir = resultado;
        // Hidden feedback objects under the quiz screen, one for a right answer and one for a
        // wrong one.
        q.correcto = Obj("respuestacorrecta", trivia, false);
        q.incorrecto = Obj("respuestaincorrecta", trivia, false);
        Texto(resultado, "resultado_texto", "Trivia terminada");
        // The result screen's OPEN closes itself and returns to the menu.
        var volver = resultado.AddComponent<OPEN>();
        volver.cerrarCanvas = resultado;
        volver.AbrirCanvas = menu;

        var puntajes = Obj("puntajes", activo: false);
        var pj = puntajes.AddComponent<puntaje>();
        pj.tipos = new[] { "trivia1", "trivia2", "trivia3", "trivia4" };
        // One Text per trivia id, in the same order as tipos, so textosscore[i] belongs to
        // tipos[i]. For example, textosscore[1] is named puntaje_trivia2. Only trivia1 has a quiz
        // in this scene.
        pj.textosscore = pj.tipos.Select(t => Texto(puntajes, "puntaje_" + t)).ToArray();
        puntajes.AddComponent<cerrar>();

        var borrar = Obj("borrar", activo: false);
        borrar.AddComponent<reset>();
        borrar.AddComponent<cerrar>();

        var usuarioPantalla = Obj("usuario", activo: false);
        var us = usuarioPantalla.AddComponent<usuario>();
        us.nombres = Campo(usuarioPantalla, "nombres");
        us.apellidos = Campo(usuarioPantalla, "apellidos");
        usuarioPantalla.AddComponent<cerrar>();

        // the survey: 15 screens, answered by button or, the last, by text; then mailed
        var encuestaPantalla = Obj("encuesta", activo: false, tag: "encuesta");
        // limite and every array are sized 15, one slot per survey screen. respuestastextos starts
        // as 15 null entries.
        var en = encuestaPantalla.AddComponent<ENCUESTA>();
        en.limite = 15;
        en.preguntastextos = Enumerable.Range(1, 15).Select(i => "Pregunta " + i).ToArray();
        en.respuestastextos = new string[15];
        en.encuestas = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            // Only p1 starts active; the other fourteen survey screens start hidden.
            var p = en.encuestas[i] = Obj("p" + (i + 1), encuestaPantalla, i == 0);
            Texto(p, "p" + (i + 1) + "_pregunta", en.preguntastextos[i]);
            // Screens 1 to 14 get three answer buttons each, with Button and botonencuesta. For
            // example, i = 4 gives screen p5 with p5_1 "Excelente", p5_2 "Buena" and p5_3
            // "Regular". The fifteenth screen instead gets a send button whose inputencuesta reads
            // a "comentario" InputField.
            if (i < 14)
            {
                foreach (var (opcion, n) in new[] { ("Excelente", 1), ("Buena", 2), ("Regular", 3) })
                {
                    var b = Obj("p" + (i + 1) + "_" + n, p);
                    b.AddComponent<Button>();
                    b.AddComponent<botonencuesta>();
                    Texto(b, "p" + (i + 1) + "_" + n + "_texto", opcion);
                }
            }
            else
            {
                var b = Obj("p15_enviar", p);
                b.AddComponent<Button>();
                b.AddComponent<inputencuesta>().repsuesta = Campo(p, "comentario");
            }
        }
        en.modelomail = Texto(Obj("plantilla", encuestaPantalla, false), "plantilla_texto",
            "Encuesta del congreso\nPais: pais@\nEspecialidad: especialidad@\n" +
            string.Concat(Placeholders.Select((r, i) => en.preguntastextos[i] + ": " + r + "\n")));
        var mail = encuestaPantalla.AddComponent<EmailUnity>();
        mail.SenderEmail = "encuestas@congreso.example";
        mail.SenderPassword = "clave-de-aplicacion";
        // The SMTP_HOST and SMTP_PORT environment variables override the host and port, and an
        // unset port gives 587. A port that is set but not numeric makes int.Parse throw a
        // FormatException, so the build stops before the scene is complete.
        mail.SmtpClient = Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.gmail.com";
        mail.SmtpPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "587");
        mail.para = "organizacion@congreso.example";
        mail.texto = Texto(encuestaPantalla, "encuesta_estado");
        // The sending indicator and the mail body Text both start hidden.
        mail.loading = Obj("enviando", encuestaPantalla, false);
        mail.cuerpo = Texto(Obj("cuerpo", encuestaPantalla, false), "cuerpo_texto");

        var prendas = Obj("prendas", activo: false);
        // RAMDON gets a category, a type, a Text and a cube object whose Renderer it can act on.
        var rd = prendas.AddComponent<RAMDON>();
        rd.categoria = "evento";
        rd.tipo = "superior";
        rd.texto = Texto(prendas, "prendas_texto");
        rd.cubo = Obj("cubo", prendas);
        rd.cubo.AddComponent<Renderer>();
        prendas.AddComponent<cerrar>();

        // the event screens that canvascontroller switches
        cc.canvas = new[] { "eventos", "menuevento", "agenda", "agendanueva", "expositores", "expositornuevo", "detalle", "eventonuevo", "pregunta" }
            .Select(n => Obj(n, activo: false)).ToArray();
        // The nine screens are reached by index from here on: 0 is eventos, 2 agenda, 3
        // agendanueva, 7 eventonuevo and 8 pregunta. Reordering the name list above therefore
        // changes which screen gets which components.
        var eventos = cc.canvas[0];
        var rv = eventos.AddComponent<retrieve>();
        rv.prefab = botonEvento;
        rv.padre = Obj("listaeventos", eventos).transform;
        rv.titulos = Titulos(eventos, "eventos");
        // Each list screen gets arrays of 20 slots, all null at first.
        rv.nombrescadena = new string[20];
        rv.scorecadena = new string[20];
        rv.urldescargas = new string[20];
        rv.loading = Obj("cargandoeventos", eventos, false);

        cc.canvas[1].AddComponent<downloaddocs>();
        Texto(cc.canvas[1], "menuevento_texto", "Agenda, expositores, preguntas y documentos del evento");

        var agenda = cc.canvas[2];
        // The agenda screen's tag is replaced here. The same object is later given to agendaupload
        // as recibiendo.
        agenda.tag = "canvas_agenda";
        var ra = agenda.AddComponent<retrieveagenda>();
        ra.prefab = botonAgenda;
        ra.titulo = Texto(agenda, "agenda_evento");
        ra.padre = Obj("listaagenda", agenda).transform;
        ra.titulos = Titulos(agenda, "agenda");
        ra.nombrescadena = new string[20];
        ra.scorecadena = new string[20];
        ra.minutos = new string[20];
        ra.ids = new string[20];
        ra.loading = Obj("cargandoagenda", agenda, false);

        var agendaNueva = cc.canvas[3];
        var au = agendaNueva.AddComponent<agendaupload>();
        // The day is kept as the string "1", not as a number.
        au.dia = "1";
        au.texto = Texto(agendaNueva, "bloque_mensaje");
        au.horatexto = Texto(agendaNueva, "bloque_hora");
        au.minutotexto = Texto(agendaNueva, "bloque_minuto");
        au.nombredelbloque = Campo(agendaNueva, "bloque");
        au.canvascontrolador = controlador;
        // Each upload screen points to the list screen it feeds: agendanueva to agenda, and
        // eventonuevo to eventos.
        au.recibiendo = agenda;
        au.loadingupdate = Obj("guardandobloque", agendaNueva, false);

        var expositores = cc.canvas[4];
        var re = expositores.AddComponent<retrieveexpositor>();
        re.prefab = botonExpositor;
        re.titulo = Texto(expositores, "expositores_evento");
        re.padre = Obj("listaexpositores", expositores).transform;
        re.titulos = Titulos(expositores, "expositores");
        re.nombrescadena = new string[20];
        re.scorecadena = new string[20];
        re.minutos = new string[20];
        re.ids = new string[20];
        re.urlparsefile = new string[20];
        re.loading = Obj("cargandoexpositores", expositores, false);
        // This line depends on re.padre having been set above. cambio switches between the
        // expositor list and a hidden "documentos" object, in that order.
        expositores.AddComponent<cambio>().expositores = new[] { re.padre.gameObject, Obj("documentos", expositores, false) };

        var expositorNuevo = cc.canvas[5];
        // The Renderer sits on the screen root itself. Program's show prints its texture, or the
        // camera's state when that texture is a WebCamTexture.
        expositorNuevo.AddComponent<Renderer>();
        var ph = expositorNuevo.AddComponent<photo>();
        ph.nombre = Campo(expositorNuevo, "exp_nombre");
        ph.titulo = Campo(expositorNuevo, "exp_titulo");
        ph.contenido = Campo(expositorNuevo, "exp_contenido");
        ph.texto = Texto(expositorNuevo, "exp_mensaje");
        ph.imagendoctor = Obj("exp_foto", expositorNuevo).AddComponent<Image>();
        ph.textoarchivo = Texto(expositorNuevo, "exp_archivo");
        ph.canvascontroller = controlador;
        ph.loading = Obj("subiendo", expositorNuevo, false);
        ph.dropmenu = Obj("menufoto", expositorNuevo);

        var detalle = cc.canvas[6];
        var dt = detalle.AddComponent<detalles>();
        dt.nombreDoctorTexto = Texto(detalle, "detalle_nombre");
        dt.tituloDoctorTexto = Texto(detalle, "detalle_titulo");
        dt.contenidoDoctorTexto = Texto(detalle, "detalle_contenido");
        dt.imagendoctorUi = Obj("detalle_foto", detalle).AddComponent<Image>();
        // A blank 2x2 texture cut into a sprite covering the whole texture, with a centred pivot
        // and 100 pixels per unit. show describes an Image using it as "(imagen 2x2)".
        dt.defaultpicture = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f), 100);

        var eventoNuevo = cc.canvas[7];
        var eu = eventoNuevo.AddComponent<eventoupload>();
        // Month lengths from January to December, with February always 28.
        eu.lista = new[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        eu.nombreEvento = Campo(eventoNuevo, "ev_nombre");
        eu.linkdescarga = Campo(eventoNuevo, "ev_link");
        eu.diatexto = Texto(eventoNuevo, "ev_dia");
        eu.mestexto = Texto(eventoNuevo, "ev_mes");
        eu.anotexto = Texto(eventoNuevo, "ev_ano");
        eu.texto = Texto(eventoNuevo, "ev_mensaje");
        eu.canvascontrolador = controlador;
        eu.recibiendo = eventos;
        eu.loadingupdate = Obj("guardandoevento", eventoNuevo, false);

        var pregunta = cc.canvas[8];
        var cp = pregunta.AddComponent<canvaspregunta>();
        cp.preguntainput = Campo(pregunta, "preg_texto");
        cp.expositorinput = Campo(pregunta, "preg_expositor");
        cp.texto = Texto(pregunta, "preg_mensaje");
        cp.loadingupdate = Obj("enviandopregunta", pregunta, false);

        // This is built last because it needs every screen to exist. Its order fixes each screen's
        // index: 0 borrar, 1 registroservidor, 2 puntajes, 3 usuario, 4 encuesta, 5 prendas and 6
        // eventos.
        var op = menu.AddComponent<openning>();
        op.pantallaabrir = new[] { borrar, registroServidor, puntajes, usuarioPantalla, encuestaPantalla, prendas, eventos };
    }

    /// <summary>Every object of the scene, parents before children.</summary>
    public static IEnumerable<GameObject> Todos()
    {
        // Walks every root of the active scene depth first, so parents come before their children
        // and siblings follow transform order. Inactive objects are included, and the walk is
        // lazy.
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Arbol);
    }

    /// <summary>
    /// Recursive iterator: yields the object itself, then each child's whole subtree in turn.
    /// </summary>
    static IEnumerable<GameObject> Arbol(GameObject go)
    {
        yield return go;
        foreach (Transform hijo in go.transform)
        {
            foreach (var o in Arbol(hijo.gameObject))
            {
                yield return o;
            }
        }
    }

    /// <summary>The object of that name; "nombre#N" is the N-th of that name.</summary>
    public static GameObject Buscar(string nombre, bool soloActivos = false)
    {
        var partes = nombre.Split('#');
        int n = partes.Length > 1 ? int.Parse(partes[1]) : 1;
        return Todos().Where(o => o.name == partes[0] && (!soloActivos || o.activeInHierarchy)).Skip(n - 1).FirstOrDefault();
    }

    /// <summary>
    /// Gives null when no object has that name.
    /// </summary>
    public static T Componente<T>(string nombre) where T : class => Buscar(nombre)?.GetComponent<T>();
}
