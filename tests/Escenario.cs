// What every test shares: a fresh scene of the example on empty PlayerPrefs, frames run as the
// engine would, Debug lines captured, and rows read and written on the server of stubs/with-servers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Escenario
{
    static readonly StringWriter registro = new StringWriter();
    static readonly TextWriter registroSeguro = TextWriter.Synchronized(registro);

    protected Escenario()
    {
        Console.SetOut(registroSeguro);
        lock (registroSeguro)
        {
            registro.GetStringBuilder().Clear();
        }
        PlayerPrefs.DeleteAll();
    }

    /// <summary>Builds the scene and lets its first frames run, as a start of the app.</summary>
    protected static void Iniciar()
    {
        Escena.Construir();
        Cuadros(5);
    }

    /// <summary>A user who already went through the sign-up chain, with a server row.</summary>
    protected static string IniciarRegistrado()
    {
        string cedula = Unico("");
        PlayerPrefs.SetString("user", "Ana Perez");
        PlayerPrefs.SetString("email", "ana@congreso.example");
        PlayerPrefs.SetString("pais", "Ecuador");
        PlayerPrefs.SetString("especialidad", "Pediatria");
        PlayerPrefs.SetString("cedula", cedula);
        Iniciar();
        Guardar("gamescore", ("cedula", cedula), ("playerName", "Ana Perez"));
        return cedula;
    }

    /// <summary>Runs the steps with the Parse server out of reach, as a device offline.</summary>
    protected static void SinConexion(Action pasos)
    {
        string servidor = Environment.GetEnvironmentVariable("PARSE_SERVER_URL");
        Environment.SetEnvironmentVariable("PARSE_SERVER_URL", "http://127.0.0.1:9/");
        try
        {
            pasos();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PARSE_SERVER_URL", servidor);
        }
    }

    protected static string Unico(string prefijo) => prefijo + Guid.NewGuid().ToString("N");

    protected static void Cuadros(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Motor.Cuadro();
        }
    }

    /// <summary>Runs frames, in real time, until the condition holds (10 s at most).</summary>
    protected static void Hasta(Func<bool> condicion)
    {
        var reloj = Stopwatch.StartNew();
        while (!condicion())
        {
            Assert.True(reloj.Elapsed.TotalSeconds < 10, "la condicion no se cumplio a tiempo\n" + Registro());
            Motor.Cuadro();
            Thread.Sleep(5);
        }
        Cuadros(2);
    }

    protected static GameObject Objeto(string nombre) => Escena.Buscar(nombre);
    protected static T Componente<T>(string nombre) where T : class => Escena.Componente<T>(nombre);
    protected static bool Activo(string nombre) => Objeto(nombre)?.activeInHierarchy == true;
    protected static string Texto(string nombre) => Componente<Text>(nombre).text;
    protected static void Escribir(string campo, string texto) => Componente<InputField>(campo).text = texto;

    protected static string Registro()
    {
        lock (registroSeguro)
        {
            return registro.ToString();
        }
    }

    protected static List<ParseObject> Filas(string clase, string campo = null, object valor = null)
    {
        var consulta = ParseObject.GetQuery(clase);
        return (campo == null ? consulta : consulta.WhereEqualTo(campo, valor)).FindAsync().Result.ToList();
    }

    protected static bool Tiene(ParseObject fila, string campo)
    {
        try
        {
            return fila[campo] != null;
        }
        catch (KeyNotFoundException)
        {
            return false;
        }
    }

    protected static ParseObject Guardar(string clase, params (string campo, object valor)[] campos)
    {
        var fila = new ParseObject(clase);
        foreach (var (campo, valor) in campos)
        {
            fila[campo] = valor;
        }
        fila.SaveAsync().Wait();
        return fila;
    }

    /// <summary>A 3x2 PNG header, enough for the texture's size.</summary>
    protected static readonly byte[] Png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 3, 0, 0, 0, 2, 8, 2, 0, 0, 0 };
}
