/*
 * Runs the trivia flow: unlocking with a key, answering questions, counting coins and syncing the
 * scores to the user's "gamescore" row. Answers are given by calling the BASEDEDATOS selection
 * methods, with 15 frames allowed for the feedback panel and the move to the next question. Coins
 * are kept in "triviaNviforcoins" PlayerPrefs keys and copied to the backend as integers, which
 * come back as long. The remaining tests cover the signin uploads, the offline sync failure and
 * the reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TriviaTests : Escenario
{
    /// <summary>
    /// Calls the answer method named by seleccion through reflection, then waits 15 frames so the
    /// next question is shown.
    /// </summary>
    static void Responder(string seleccion)
    {
        typeof(BASEDEDATOS).GetMethod(seleccion).Invoke(Componente<BASEDEDATOS>("trivia1"), null);
        Cuadros(15);
    }

    [Fact]
    public void TriviaCompletaGuardaLasMonedasYElPuntajeEnLaFilaDelUsuario()
    {
        string cedula = IniciarRegistrado();
        Componente<OPEN>("botontrivia1").abrir();
        Escribir("clave", "trivia1");
        Componente<unlocking>("desbloqueo1").unlock();
        Cuadros(2);
        Assert.Equal("Organo que bombea la sangre", Texto("trivia_pregunta"));
        Responder("seleecion1");
        Responder("seleecion3");
        Responder("seleecion2");

        Assert.True(Activo("resultado1"));
        Assert.False(Activo("trivia1"));
        // Three correct answers at 20 coins each give 60, and "trivia1" records that three
        // questions were answered.
        Assert.Equal(60, PlayerPrefs.GetInt("trivia1viforcoins"));
        Assert.Equal(3, PlayerPrefs.GetInt("trivia1"));
        Hasta(() => Tiene(Filas("gamescore", "cedula", cedula).Single(), "trivia1"));
        Assert.Equal(60L, Filas("gamescore", "cedula", cedula).Single()["trivia1"]);
        // Closing the result leaves the trivia button disabled, so a finished trivia cannot be
        // opened again.
        Componente<OPEN>("resultado1").abrir();
        Cuadros(2);
        Assert.False(Componente<Button>("botontrivia1").interactable);
    }

    [Fact]
    public void ClaveIncorrectaYRespuestasCorrectaEIncorrecta()
    {
        IniciarRegistrado();
        Componente<OPEN>("botontrivia1").abrir();
        // The key check is case-sensitive: "Trivia1" is rejected, the field is cleared and the
        // trivia stays closed.
        Escribir("clave", "Trivia1");
        Componente<unlocking>("desbloqueo1").unlock();
        Assert.True(Activo("errorclave"));
        Assert.Equal("", Componente<InputField>("clave").text);
        Assert.False(Activo("trivia1"));

        Escribir("clave", "trivia1");
        Componente<unlocking>("desbloqueo1").unlock();
        Cuadros(2);
        var quiz = Componente<BASEDEDATOS>("trivia1");
        quiz.seleecion4();
        Assert.True(Activo("respuestaincorrecta"));
        Cuadros(15);
        Assert.Equal(0, quiz.totalViforcoins);
        Assert.False(Activo("respuestaincorrecta"));
        Assert.Equal("Glucosa normal en ayunas (mg/dL)", Texto("trivia_pregunta"));
        Assert.Equal("20 IXRELOR COINS", Texto("trivia_coins"));
        quiz.seleecion3();
        Assert.True(Activo("respuestacorrecta"));
        // A second selection on the same question adds nothing, so the total stays at 20.
        quiz.seleecion3();
        Assert.Equal(20, quiz.totalViforcoins);
    }

    [Fact]
    public void SincronizarPuntajesEscribeLosCuatroTotalesYAbreLaConfirmacion()
    {
        PlayerPrefs.SetInt("trivia1viforcoins", 10);
        PlayerPrefs.SetInt("trivia2viforcoins", 20);
        PlayerPrefs.SetInt("trivia4viforcoins", 40);
        string cedula = IniciarRegistrado();
        Componente<openning>("menu").open(2);
        Cuadros(2);
        // trivia3 has no stored coins, so it shows "0".
        Assert.Equal(new[] { "10", "20", "0", "40" }, new[] { 1, 2, 3, 4 }.Select(i => Texto("puntaje_trivia" + i)));

        Componente<puntaje>("puntajes").sincironizar();
        Hasta(() => Activo("sincronizado"));
        Hasta(() => Tiene(Filas("gamescore", "cedula", cedula).Single(), "trivia4"));
        var fila = Filas("gamescore", "cedula", cedula).Single();
        Assert.Equal(new object[] { 10L, 20L, 0L, 40L }, new[] { 1, 2, 3, 4 }.Select(i => fila["trivia" + i]));

        var jugador = Componente<Back4appConnectionSample>("jugador");
        // The two methods open the success and error panels independently, and cerrando closes
        // only the success panel.
        jugador.activapantalla();
        jugador.activapantalla2();
        Cuadros(1);
        Assert.True(Activo("panelcorrecto") && Activo("panelerror"));
        Componente<updatingcloser>("avisocorrecto").cerrando();
        Cuadros(1);
        Assert.False(Activo("panelcorrecto"));
        Assert.True(Activo("panelerror"));
    }

    [Fact]
    public void SincronizarSinConexionInformaElFallo()
    {
        // The row is read before going offline, so sincronizar2 has an existing row to update when
        // the connection fails.
        var fila = Filas("gamescore", "cedula", IniciarRegistrado()).Single();
        SinConexion(() =>
        {
            Iniciar();
            Componente<Back4appConnectionSample>("jugador").sincronizar2(fila);
            Hasta(() => Registro().Contains("no se ha podido registrar el usuario."));
        });
        Assert.DoesNotContain("usuario registrado", Registro());
    }

    [Fact]
    public void SigninSubeUnaFilaNuevaPorPuntaje()
    {
        IniciarRegistrado();
        var signin = Componente<signin>("controlador");
        // Each call saves a new gamescore row with the score in its own column and the registered
        // player's name. "init" is set to 1 once the signin finishes.
        signin.sincronizar1(45);
        signin.sincronizar2(12);
        Hasta(() => PlayerPrefs.GetInt("init") == 1 && Filas("gamescore", "trivia2", 12).Any());

        Assert.Contains(Filas("gamescore", "trivia1", 45), f => (string)f["playerName"] == "Ana Perez");
        Assert.Equal("Ana Perez", Filas("gamescore", "trivia2", 12).Last()["playerName"]);
        Assert.Equal("usuario registrado", Texto("estado"));
    }

    [Fact]
    public void ResetBorraTriviasMonedasYRegistroAlAbrirse()
    {
        PlayerPrefs.SetInt("trivia1", 3);
        PlayerPrefs.SetInt("trivia3viforcoins", 30);
        IniciarRegistrado();
        // Opening screen 0 clears the trivia progress, the coin totals and the stored cedula and
        // user.
        Componente<openning>("menu").open(0);
        Cuadros(2);

        Assert.Equal(0, PlayerPrefs.GetInt("trivia1"));
        Assert.Equal(0, PlayerPrefs.GetInt("trivia3viforcoins"));
        Assert.Equal("", PlayerPrefs.GetString("cedula"));
        Assert.Equal("", PlayerPrefs.GetString("user"));
    }
}
