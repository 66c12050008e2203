/*
 * Covers the chain of registration screens: REGISTROQS (user, code and email), registroIron
 * (country and specialty), registro (name and ID number), and the server registration through
 * Back4appConnectionSample. Each successful step stores its values in PlayerPrefs and opens the
 * next screen, and a second Iniciar checks that a completed step is skipped at startup. The server
 * tests check the row written to "gamescore", how the button is enabled, and the path taken on
 * failure. The last test checks the empty-field and email-mismatch messages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RegistroTests : Escenario
{
    [Fact]
    public void RegistroQSGuardaYAvanzaYElSiguienteInicioLoSalta()
    {
        Iniciar();
        Escribir("qs_usuario", "ana");
        Escribir("qs_codigo", "123");
        Escribir("qs_email", "ana@congreso.example");
        Escribir("qs_confirmar", "ana@congreso.example");
        Componente<REGISTROQS>("registroqs").registrar();
        Cuadros(2);

        // The expected message keeps its trailing space.
        Assert.Equal("usuario registrado ", Texto("qs_mensaje"));
        Assert.Equal("ana@congreso.example", PlayerPrefs.GetString("email"));
        Assert.Equal("123", PlayerPrefs.GetString("code"));
        Assert.True(Activo("registroiron"));
        Iniciar();
        Assert.False(Activo("registroqs"));
    }

    [Fact]
    public void PaisYEspecialidadSeGuardanYElSiguienteInicioLosSalta()
    {
        // Presetting "user" makes startup skip the first screen, so registroIron is the one shown.
        PlayerPrefs.SetString("user", "ana");
        Iniciar();
        // Dropdown index 2 is expected to map to "Peru" and index 1 to "Pediatria".
        Componente<Dropdown>("paises").value = 2;
        Componente<Dropdown>("especialidades").value = 1;
        Componente<registroIron>("registroiron").registrar();
        Cuadros(2);

        Assert.Equal("Peru", PlayerPrefs.GetString("pais"));
        Assert.Equal("Pediatria", PlayerPrefs.GetString("especialidad"));
        Assert.True(Activo("registro"));
        Iniciar();
        Assert.False(Activo("registroiron"));
    }

    [Fact]
    public void RegistroLocalGuardaNombreYCedulaYElSiguienteInicioLoSalta()
    {
        PlayerPrefs.SetString("user", "ana");
        PlayerPrefs.SetString("pais", "Peru");
        Iniciar();
        Escribir("nombre", "Ana Perez");
        Escribir("cedula", "1001");
        Componente<registro>("registro").registrando();
        Cuadros(2);

        Assert.Equal("1001", PlayerPrefs.GetString("cedula"));
        Assert.Equal("Ana Perez", Texto("usuario_nombre"));
        Assert.True(Activo("menu"));
        Iniciar();
        Assert.False(Activo("registro"));
        Assert.True(Activo("menu"));
    }

    [Fact]
    public void RegistroEnElServidorCreaLaFilaYAbreElMenu()
    {
        PlayerPrefs.SetString("user", "ana");
        PlayerPrefs.SetString("pais", "Peru");
        PlayerPrefs.SetString("cedula", "1");
        Iniciar();
        Componente<openning>("menu").open(1);
        // Unico("") yields a fresh ID number, so the gamescore lookup matches only this test's
        // row.
        string cedula = Unico("");
        Escribir("srv_nombre", "Ana Perez");
        Escribir("srv_cedula", cedula);
        Componente<Back4appConnectionSample>("jugador").sincronizar1();
        // The registration button is disabled as soon as syncing starts, before the save
        // completes.
        Assert.False(Componente<Button>("botonregistro").interactable);
        Hasta(() => Activo("menu") && !Activo("registroservidor"));

        var fila = Filas("gamescore", "cedula", cedula).Single();
        Assert.Equal("Ana Perez", fila["playerName"]);
        Assert.Equal(cedula, PlayerPrefs.GetString("cedula"));
    }

    [Fact]
    public void RegistroEnElServidorFallidoMuestraElErrorYHabilitaElBoton()
    {
        SinConexion(() =>
        {
            PlayerPrefs.SetString("user", "ana");
            PlayerPrefs.SetString("pais", "Peru");
            PlayerPrefs.SetString("cedula", "1");
            Iniciar();
            Componente<openning>("menu").open(1);
            Escribir("srv_nombre", "Ana Perez");
            Escribir("srv_cedula", "77");
            Componente<Back4appConnectionSample>("jugador").sincronizar1();
            // On failure the error panel appears, the button is enabled again, the screen stays
            // open, and the previously stored cedula "1" is left unchanged.
            Hasta(() => Activo("errorregistro"));

            Assert.True(Componente<Button>("botonregistro").interactable);
            Assert.True(Activo("registroservidor"));
            Assert.Equal("1", PlayerPrefs.GetString("cedula"));
        });
    }

    [Fact]
    public void NombreCompletoSeMuestraEnElMenu()
    {
        IniciarRegistrado();
        Componente<openning>("menu").open(3);
        Escribir("nombres", "Maria");
        Escribir("apellidos", "Lopez Diaz");
        Componente<usuario>("usuario").saving();
        Cuadros(2);

        // The full name is built as the given names, a space, then the surnames.
        Assert.Equal("Maria Lopez Diaz", Texto("usuario_nombre"));
    }

    [Fact]
    public void CadaRegistroInformaSusCamposVaciosYElEmailDistinto()
    {
        Iniciar();
        var qs = Componente<REGISTROQS>("registroqs");
        foreach (var (campo, mensaje) in new[] { ("qs_usuario", "usuario"), ("qs_codigo", "codigo"), ("qs_email", "email"), ("qs_confirmar", "confirmar email") })
        {
            qs.registrar();
            Assert.Equal("el campo " + mensaje + " no puede estar vacio", Texto("qs_mensaje"));
            Escribir(campo, "a@b.co");
        }
        // Only letter case differs, so the comparison is case-sensitive and the mismatch prevents
        // saving "user".
        Escribir("qs_confirmar", "A@b.co");
        qs.registrar();
        Assert.Equal("los campos email y confirmar email deben coincidir", Texto("qs_mensaje"));
        Assert.False(PlayerPrefs.HasKey("user"));

        Componente<registro>("registro").registrando();
        Escribir("nombre", "Ana");
        Componente<registro>("registro").registrando();
        var jugador = Componente<Back4appConnectionSample>("jugador");
        jugador.sincronizar1();
        Escribir("srv_nombre", "Ana");
        jugador.sincronizar1();
        // Split yields one more piece than there are matches. Each form reports the empty name on
        // its first call and the missing ID number on its second, so each message appears twice.
        Assert.Equal(2, Registro().Split("el campo nombre no puede estar vacio").Length - 1);
        Assert.Equal(2, Registro().Split("por favor ingrese un numero de cedula").Length - 1);
        Assert.False(PlayerPrefs.HasKey("cedula"));
        Assert.True(Componente<Button>("botonregistro").interactable);
    }
}
