using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The boot object's jobs, joined as the example joins them, against a small HTTP server on
/// 127.0.0.1 reached through WWW_SERVIDOR. One class, so the tests run one after another, each on
/// a clean engine and empty PlayerPrefs.
/// </summary>
public class VisualHipnosisControladorPrincipalTests : IDisposable {
	/// <summary>
	/// Only a URL's path and query reach the server, because WWW swaps the scheme and host, so the
	/// mirrors are told apart by these paths alone.
	/// </summary>
	const string espejo1 = "/files/totalfire/system.txt";
	const string espejo2 = "/obtenor/files/master/totalfire1.txt";
	/// <summary>
	/// Maps a request path to its body. A path missing here gets a 404, which WWW reports through
	/// its error.
	/// </summary>
	readonly Dictionary<string, byte[]> ficheros = new Dictionary<string, byte[]>();
	readonly HttpListener servidor = new HttpListener();
	GoogleAnalyticsV4 analytics;

	public VisualHipnosisControladorPrincipalTests()
	{
		Motor.Reiniciar();
		// DeleteAll loads the saved file first and then empties the dictionary, so a
		// PlayerPrefs.json left by the example leaks nothing into a test. The tests never call
		// Save.
		PlayerPrefs.DeleteAll();
		string direccion = "http://127.0.0.1:" + PuertoLibre();
		servidor.Prefixes.Add(direccion + "/");
		servidor.Start();
		// The variable is process-wide, so icon URLs on other hosts, such as the lh3 ones below,
		// also land on this server by their path.
		Environment.SetEnvironmentVariable("WWW_SERVIDOR", direccion);
		// This call is not awaited: Servir returns at its first await and the constructor goes on.
		Servir();
	}

	public void Dispose()
	{
		servidor.Close();
	}

	static int PuertoLibre()
	{
		TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
		libre.Start();
		int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
		libre.Stop();
		return puerto;
	}

	/// <summary>
	/// Answers each path in ficheros with its bytes, and anything else with 404.
	/// </summary>
	async void Servir()
	{
		while (true)
		{
			HttpListenerContext contexto;
			try { contexto = await servidor.GetContextAsync(); }
			catch (Exception) { return; }
			if (ficheros.TryGetValue(contexto.Request.Url.AbsolutePath, out byte[] datos)) contexto.Response.OutputStream.Write(datos);
			else contexto.Response.StatusCode = 404;
			contexto.Response.Close();
		}
	}

	/// <summary>
	/// The boot scene's two objects, as the example makes them.
	/// </summary>
	VisualHipnosisControladorPrincipal Arrancar()
	{
		analytics = new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
		return new GameObject("VisualHipnosisControladorPrincipal").AddComponent<VisualHipnosisControladorPrincipal>();
	}

	/// <summary>
	/// Runs frames until the condition holds or the time runs out. A timeout returns silently, so
	/// the asserts that follow are what report the failure.
	/// </summary>
	static void CorrerHasta(Func<bool> condicion, int milisegundos = 10000)
	{
		Stopwatch reloj = Stopwatch.StartNew();
		while (!condicion() && reloj.ElapsedMilliseconds < milisegundos)
		{
			Motor.Fotograma();
			Thread.Sleep(5);
		}
	}

	[Fact]
	public void ArranqueSiembraLosValoresYUnSegundoArranqueConservaLosGuardados()
	{
		Arrancar();
		Assert.Equal("TOTAL FIRE SCREEN", PlayerPrefs.GetString("tituloJuego"));
		Assert.Equal(200, PlayerPrefs.GetInt("monedasPorCompartir"));
		Assert.Equal("1", PlayerPrefs.GetString("opcionDesbloqueada_1"));
		Assert.Equal("null", PlayerPrefs.GetString("file_UrlMiniIconoImagen_4"));
		Assert.Equal(1, PlayerPrefs.GetInt("SI_numeroSesion"));

		PlayerPrefs.SetInt("monedasTotales", 50);
		PlayerPrefs.SetInt("control_mensajes_general", 3);
		PlayerPrefs.SetInt("partidaSesionAA", 4);
		// Reiniciar leaves PlayerPrefs untouched, so the second boot reads what the first wrote.
		// monedasTotales keeps 50, the two counters go back to 0, and the session count goes from
		// 1 to 2.
		Motor.Reiniciar();
		Arrancar();
		Assert.Equal(50, PlayerPrefs.GetInt("monedasTotales"));
		Assert.Equal(0, PlayerPrefs.GetInt("control_mensajes_general"));
		Assert.Equal(0, PlayerPrefs.GetInt("partidaSesionAA"));
		Assert.Equal(2, PlayerPrefs.GetInt("SI_numeroSesion"));
	}

	[Fact]
	public void ElPrimerEspejoQueRespondeLlenaPlayerPrefsYAbreLaEscenaUnaVez()
	{
		// Both mirrors serve the same text, so either may answer first. The single LogEvent and
		// Cargas == 1 check that the second answer changes nothing.
		ficheros[espejo1] = ficheros[espejo2] = Encoding.UTF8.GetBytes("file_Server=3\nfile_VFile=12\nmp_cantidadAnuncios=4\n");
		VisualHipnosisControladorPrincipal principal = Arrancar();
		CorrerHasta(() => Motor.Escena == 1);
		// Extra frames with no stop condition give the slower mirror time to answer before the
		// asserts.
		CorrerHasta(() => false, 300);

		Assert.Equal("4", PlayerPrefs.GetString("mp_cantidadAnuncios"));
		Assert.Equal("LogEvent: FicheroDescargado Servidor_3 version_Fichero_12 1", Assert.Single(analytics.registro));
		Assert.NotNull(principal.wwwImagen[0]);
		Assert.Equal(1, Motor.Cargas);
	}

	[Fact]
	public void ConLosDosEspejosCaidosSeRegistranLosDosFallosYElJuegoArrancaConLosValoresPorDefecto()
	{
		Arrancar();
		CorrerHasta(() => Motor.Escena == 1);
		CorrerHasta(() => false, 300);

		Assert.Equal(2, analytics.registro.Count);
		Assert.StartsWith("LogException: 1:", analytics.registro[0]);
		Assert.StartsWith("LogException: 2:", analytics.registro[1]);
		// The mirrors may fail in either order, so the third ':' field of each entry is sorted
		// before it is compared.
		Assert.Equal(new[] { "1", "2" }, analytics.registro.Select(llamada => llamada.Split(':')[2]).OrderBy(espejo => espejo));
		Assert.Equal(1, Motor.Cargas);
		Assert.Equal("0", PlayerPrefs.GetString("file_Server"));
	}

	class Receptor : CGUtilidadesGeneral.ILeeFicheroRemoto {
		public readonly List<(int estado, string texto, int indiceFichero)> llamadas = new List<(int, string, int)>();

		public void lecturaTerminada(int estado, string texto, int indiceFichero) => llamadas.Add((estado, texto, indiceFichero));
	}

	[Fact]
	public void UnaDescargaSinRespuestaTerminaPorTimeout()
	{
		// This listener accepts connections but never answers, so the GET hangs until the 200 ms
		// timeout.
		TcpListener mudo = new TcpListener(IPAddress.Loopback, 0);
		mudo.Start();
		Environment.SetEnvironmentVariable("WWW_SERVIDOR", "http://127.0.0.1:" + ((IPEndPoint)mudo.LocalEndpoint).Port);
		Receptor receptor = new Receptor();
		IEnumerator rutina = CGUtilidadesGeneral.DescargarFichero("https://files.example/lento.txt", 200, new List<CGUtilidadesGeneral.ILeeFicheroRemoto> { receptor }, 1);
		while (rutina.MoveNext()) Thread.Sleep(5);
		mudo.Stop();

		(int estado, string texto, int indiceFichero) = Assert.Single(receptor.llamadas);
		Assert.True(estado > 0);
		Assert.Equal("timeout", texto);
		Assert.Equal(1, indiceFichero);
	}

	[Fact]
	public void LosIconosDescargadosSeVuelvenSpritesUnaVezEnLaEscenaUno()
	{
		// Icon 1 is served, icon 2's path is absent and gets a 404, and icon 3 is "null", so the
		// test covers one success, one failure and one skipped slot.
		ficheros[espejo1] = Encoding.UTF8.GetBytes("file_UrlMiniIconoImagen_1=https://lh3.googleusercontent.com/icono.png\nfile_UrlMiniIconoImagen_2=https://lh3.googleusercontent.com/falta.png\nfile_UrlMiniIconoImagen_3=null\n");
		ficheros["/icono.png"] = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "icono_1.png"));
		VisualHipnosisControladorPrincipal principal = Arrancar();
		CorrerHasta(() => principal.imagenCargada[0] && principal.wwwImagen[1] is { isDone: true });
		Sprite sprite = principal.wwwSprite[0];
		// One more frame after the sprite exists: Assert.Same checks that the sprite is not built
		// again.
		Motor.Fotograma();

		Assert.Equal(1, Motor.Escena);
		Assert.Same(sprite, principal.wwwSprite[0]);
		Assert.Equal((0f, 0f, 100f, 100f), (sprite.rect.x, sprite.rect.y, sprite.rect.width, sprite.rect.height));
		Assert.Equal((0.5f, 0.5f), (sprite.pivot.x, sprite.pivot.y));
		Assert.Null(principal.wwwSprite[1]);
		Assert.Null(principal.wwwImagen[3]);
	}

	[Fact]
	public void ElConfiguradorPartePorElPrimerIgualAdmiteCrlfYSaltaLineasSinIgual()
	{
		// A worked line: the first line splits at its first '=', keeping "=w100", and loses its
		// '\r'. "sin igual" has no '=' and is skipped. The last line, with no trailing newline, is
		// still stored.
		CGUtilidadesGeneral.AnalizarConfigurador("file_UrlMiniIconoImagen_1=https://lh3.googleusercontent.com/a=w100\r\nutmCodigo=&referrer=x\r\nsin igual\nfile_VFile=7");

		Assert.Equal("https://lh3.googleusercontent.com/a=w100", PlayerPrefs.GetString("file_UrlMiniIconoImagen_1"));
		Assert.Equal("&referrer=x", PlayerPrefs.GetString("utmCodigo"));
		Assert.False(PlayerPrefs.HasKey("sin igual"));
		Assert.Equal("7", PlayerPrefs.GetString("file_VFile"));
	}
}
