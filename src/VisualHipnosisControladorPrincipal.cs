/*
 * Starts the app and keeps running across scenes. It fills stored settings with defaults, then
 * requests a configuration file from two sources at the same time. The first source to answer
 * successfully has its text parsed, and scene 1 is loaded; if both sources fail, scene 1 is loaded
 * with whatever settings are already stored. When the scene loads, a coroutine downloads up to
 * nine icon images one after another, using URLs held in settings. Update turns each finished
 * download into a sprite at the same index. ficheroCargado, read and written under a lock, decides
 * which download callback wins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// Implements ILeeFicheroRemoto so that CGUtilidadesGeneral.DescargarFichero can report back
/// through lecturaTerminada. It passes a status, the downloaded text, and the index given when that
/// download was started.
/// </summary>
public class VisualHipnosisControladorPrincipal : MonoBehaviour , CGUtilidadesGeneral.ILeeFicheroRemoto {
	/// <summary>
	/// Looked up by name inside lecturaTerminada each time it is needed, rather than stored once in
	/// Awake.
	/// </summary>
	private GoogleAnalyticsV4 googleAnalytics;
	/// <summary>
	/// Slot i holds the request for the URL stored under the key with suffix i+1. For example, slot
	/// 0 uses file_UrlMiniIconoImagen_1. A slot stays null when its key holds the text "null".
	/// </summary>
	public WWW[] wwwImagen = new WWW[9];
	/// <summary>
	/// Filled by Update once the matching request finishes without error. Other code reading a slot
	/// gets null until then.
	/// </summary>
	public Sprite[] wwwSprite = new Sprite[9];
	/// <summary>
	/// Set once a slot's sprite has been created, so Update does not build a new sprite from the
	/// same texture on every frame.
	/// </summary>
	public bool[] imagenCargada = new bool[9];
	/// <summary>
	/// Lock object held for the whole of lecturaTerminada, so two callbacks never test and change
	/// ficheroCargado at the same time.
	/// </summary>
	private readonly object lock_ = new object();
	/// <summary>
	/// -1 means no download has reported yet. 0 means a configuration was accepted. Any other value
	/// is the status of the first failed download.
	/// </summary>
	private int ficheroCargado = -1;
	void Start () {
	}
	void Awake()
	{
		// Keeps this object alive through SceneManager.LoadScene(1). Without it, the icon
		// coroutine, the Update polling and the sprite arrays would be destroyed with the first
		// scene.
		DontDestroyOnLoad(this);
		// Each HasKey guard writes its default only when the key is absent. Values saved in
		// earlier runs, or stored by the configuration parser, are kept across launches.
		if (!PlayerPrefs.HasKey("mostrarBannerOpciones")) PlayerPrefs.SetString("mostrarBannerOpciones","0");
		if (!PlayerPrefs.HasKey("file_VApp")) PlayerPrefs.SetString("file_VApp","0");
		if (!PlayerPrefs.HasKey("file_VFile")) PlayerPrefs.SetString("file_VFile","0");
		if (!PlayerPrefs.HasKey("file_Server")) PlayerPrefs.SetString("file_Server","0");
		if (!PlayerPrefs.HasKey("tituloJuego")) PlayerPrefs.SetString("tituloJuego", "TOTAL FIRE SCREEN");
		if (!PlayerPrefs.HasKey("pg_reproducirMusica")) PlayerPrefs.SetInt("pg_reproducirMusica",1);
		if (!PlayerPrefs.HasKey("pg_reproducirAudio")) PlayerPrefs.SetInt("pg_reproducirAudio",1);
		if (!PlayerPrefs.HasKey("haCompartido")) PlayerPrefs.SetInt("haCompartido",0);
		if (!PlayerPrefs.HasKey("monedasPorCompartir")) PlayerPrefs.SetInt("monedasPorCompartir",200);
		if (!PlayerPrefs.HasKey("monedasPorVideo")) PlayerPrefs.SetInt("monedasPorVideo",10);
		if (!PlayerPrefs.HasKey("monedasPorDescarga")) PlayerPrefs.SetInt("monedasPorDescarga",500);
		if (!PlayerPrefs.HasKey("monedasFactor")) PlayerPrefs.SetInt("monedasFactor",10);
		if (!PlayerPrefs.HasKey("monedasTotales")) PlayerPrefs.SetInt("monedasTotales",0);
		if (!PlayerPrefs.HasKey("monedasMinijuego")) PlayerPrefs.SetInt("monedasMinijuego",0);
		if (!PlayerPrefs.HasKey("monedasConseguidas")) PlayerPrefs.SetInt("monedasConseguidas",0);
		if (!PlayerPrefs.HasKey("encuestaRealizada")) PlayerPrefs.SetInt("encuestaRealizada",0);
		if (!PlayerPrefs.HasKey("mostrarEncuesta")) PlayerPrefs.SetString("mostrarEncuesta", "0");
		if (!PlayerPrefs.HasKey("numero_partidas_anuncios_minijuego")) PlayerPrefs.SetString("numero_partidas_anuncios_minijuego","10");

		// Unlike the guarded keys, this one is reset to 0 on every launch.
		PlayerPrefs.SetInt("control_mensajes_general", 0);

		if (!PlayerPrefs.HasKey("file_MostrarAdsFinalOpcion")) PlayerPrefs.SetString("file_MostrarAdsFinalOpcion", "1");
		if (!PlayerPrefs.HasKey("file_FrecuenciaMostrarAdsFinalOpcion")) PlayerPrefs.SetString("file_FrecuenciaMostrarAdsFinalOpcion", "101");

		if (!PlayerPrefs.HasKey("LEVEL")) PlayerPrefs.SetInt("LEVEL",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_1")) PlayerPrefs.SetInt("analyticsOpcion_1",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_2")) PlayerPrefs.SetInt("analyticsOpcion_2",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_3")) PlayerPrefs.SetInt("analyticsOpcion_3",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_4")) PlayerPrefs.SetInt("analyticsOpcion_4",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_5")) PlayerPrefs.SetInt("analyticsOpcion_5",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_6")) PlayerPrefs.SetInt("analyticsOpcion_6",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_7")) PlayerPrefs.SetInt("analyticsOpcion_7",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_8")) PlayerPrefs.SetInt("analyticsOpcion_8",0);
		if (!PlayerPrefs.HasKey("analyticsOpcion_9")) PlayerPrefs.SetInt("analyticsOpcion_9",0);
        
		if (!PlayerPrefs.HasKey("politicaPrivacidad")) PlayerPrefs.SetString("politicaPrivacidad","https://docs.google.com/document/d/1LB3sNRH4qV6dkoswP6Vik09qGjpbYv2bz7hNGgh8HDE/pub");
        
		// Only option 1 starts unlocked, with "1". Options 2 to 9 start at "0".
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_1")) PlayerPrefs.SetString("opcionDesbloqueada_1", "1");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_2")) PlayerPrefs.SetString("opcionDesbloqueada_2", "0");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_3")) PlayerPrefs.SetString("opcionDesbloqueada_3", "0");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_4")) PlayerPrefs.SetString("opcionDesbloqueada_4", "0");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_5")) PlayerPrefs.SetString("opcionDesbloqueada_5", "0");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_6")) PlayerPrefs.SetString("opcionDesbloqueada_6", "0");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_7")) PlayerPrefs.SetString("opcionDesbloqueada_7", "0");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_8")) PlayerPrefs.SetString("opcionDesbloqueada_8", "0");
		if (!PlayerPrefs.HasKey("opcionDesbloqueada_9")) PlayerPrefs.SetString("opcionDesbloqueada_9", "0");

		// Only icon slots 1 to 3 get a default URL. On a first run with no configuration applied,
		// DescargarSpritesInternet fills at most wwwImagen[0] to wwwImagen[2].
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_1")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_1", "https://lh3.googleusercontent.com/OeTAa92tN-HgadG8LSUr574NnaFxynHiYXQPIoVfx2b5ZnvDwR9Ecd5CJNrz3FtqaqY=w100");
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_2")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_2", "https://lh3.googleusercontent.com/dDu8IZGC2uyA85ib1vVKLoIyMhaEHMM2-Cc_p-ncTEzF8EOrl26r686wvUxi6oQT7B3_=w100");
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_3")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_3", "https://lh3.googleusercontent.com/IeRed6WfgPekIgrPmwY33i57W49e24drLFRFOAf5UtoU9uj_1JT-D6MEihn1QV1KHNA=w100");
		// The literal text "null" marks an empty slot. DescargarSpritesInternet compares against
		// this exact string, so an empty string would not be treated as empty.
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_4")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_4", "null");
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_5")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_5", "null");
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_6")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_6", "null");
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_7")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_7", "null");
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_8")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_8", "null");
		if (!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_9")) PlayerPrefs.SetString("file_UrlMiniIconoImagen_9", "null");

		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_1")) PlayerPrefs.SetString("file_PNMiniIconoApp_1", "net.spiral.optical.effect.illusion");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_2")) PlayerPrefs.SetString("file_PNMiniIconoApp_2", "laser.lasersimulator.vlaser.laserpointer");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_3")) PlayerPrefs.SetString("file_PNMiniIconoApp_3", "com.al.super.run.world");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_4")) PlayerPrefs.SetString("file_PNMiniIconoApp_4", "null");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_5")) PlayerPrefs.SetString("file_PNMiniIconoApp_5", "null");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_6")) PlayerPrefs.SetString("file_PNMiniIconoApp_6", "null");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_7")) PlayerPrefs.SetString("file_PNMiniIconoApp_7", "null");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_8")) PlayerPrefs.SetString("file_PNMiniIconoApp_8", "null");
		if (!PlayerPrefs.HasKey("file_PNMiniIconoApp_9")) PlayerPrefs.SetString("file_PNMiniIconoApp_9", "null");

		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_1")) PlayerPrefs.SetString("PNMiniIconoMonedas_1", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_2")) PlayerPrefs.SetString("PNMiniIconoMonedas_2", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_3")) PlayerPrefs.SetString("PNMiniIconoMonedas_3", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_4")) PlayerPrefs.SetString("PNMiniIconoMonedas_4", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_5")) PlayerPrefs.SetString("PNMiniIconoMonedas_5", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_6")) PlayerPrefs.SetString("PNMiniIconoMonedas_6", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_7")) PlayerPrefs.SetString("PNMiniIconoMonedas_7", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_8")) PlayerPrefs.SetString("PNMiniIconoMonedas_8", "null");
		if (!PlayerPrefs.HasKey("PNMiniIconoMonedas_9")) PlayerPrefs.SetString("PNMiniIconoMonedas_9", "null");

		// These values are stored as strings, not ints, so readers must fetch them with GetString
		// and parse them.
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_1")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_1", "0");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_2")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_2", "0");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_3")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_3", "500");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_4")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_4", "1000");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_5")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_5", "1500");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_6")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_6", "2000");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_7")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_7", "3000");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_8")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_8", "4000");
		if (!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_9")) PlayerPrefs.SetString("file_MonedasRequeridasOpcion_9", "5000");

		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_1")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_1", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_2")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_2", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_3")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_3", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_4")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_4", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_5")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_5", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_6")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_6", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_7")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_7", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_8")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_8", "0");
		if (!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_9")) PlayerPrefs.SetString("file_NivelRequeridoOpcion_9", "0");

		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_1")) PlayerPrefs.SetString("file_AppRequeridaOpcion_1", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_2")) PlayerPrefs.SetString("file_AppRequeridaOpcion_2", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_3")) PlayerPrefs.SetString("file_AppRequeridaOpcion_3", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_4")) PlayerPrefs.SetString("file_AppRequeridaOpcion_4", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_5")) PlayerPrefs.SetString("file_AppRequeridaOpcion_5", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_6")) PlayerPrefs.SetString("file_AppRequeridaOpcion_6", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_7")) PlayerPrefs.SetString("file_AppRequeridaOpcion_7", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_8")) PlayerPrefs.SetString("file_AppRequeridaOpcion_8", "null");
		if (!PlayerPrefs.HasKey("file_AppRequeridaOpcion_9")) PlayerPrefs.SetString("file_AppRequeridaOpcion_9", "null");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_1")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_1", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_2")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_2", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_3")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_3", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_4")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_4", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_5")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_5", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_6")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_6", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_7")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_7", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_8")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_8", "1");
		if (!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_9")) PlayerPrefs.SetString("file_TipoRequerimientoOpcion_9", "1");

		// These strings are overwritten unconditionally on every launch, so any value stored under
		// these keys is replaced here each time.
		PlayerPrefs.SetString("utmCodigo", "&referrer=utm_source%3DSuperPantallaElectrica%26utm_medium%3DMiniIconos");
		PlayerPrefs.SetString("utmCodigoObligatorias", "&referrer=utm_source%3DSuperPantallaElectrica%26utm_medium%3DMiniIconosObligados");
		PlayerPrefs.SetString("urlAplicacion", "https://play.google.com/store/apps/details?id=net.lanvaro.total_fire_screen");
		PlayerPrefs.SetString("urlFacebook", "https://play.google.com/store/apps/details?id=net.lanvaro.total_fire_screen");
		PlayerPrefs.SetString("urlDesarrollador", "https://play.google.com/store/apps/developer?id=ObteNor3");

		//variable para el Sessions_Started de google analytics
		if (!PlayerPrefs.HasKey("SI_numeroSesion")) PlayerPrefs.SetInt("SI_numeroSesion", 0);
		// On a first launch the guard above stores 0 and this line raises it to 1. Each later
		// launch adds one more.
		PlayerPrefs.SetInt("SI_numeroSesion", PlayerPrefs.GetInt("SI_numeroSesion")+1);
		// These per-session counters go back to 0 on every launch, unlike the lifetime counters
		// seeded above.
		PlayerPrefs.SetInt("nivelActualAA", 0);
		PlayerPrefs.SetInt("controlPantallaGA", 0);
		PlayerPrefs.SetInt("partidaSesionAA", 0);

		// Appending a random value gives each request a different query string, so a cached copy
		// of an earlier response is not reused.
		string url = "https://files.example/files/totalfire/system.txt?t="+Random.value;
		int segTimeOut = 6000;
		// Each download gets its own listener list containing only this component. The last
		// argument, 1, comes back as indiceFichero in lecturaTerminada.
		List<CGUtilidadesGeneral.ILeeFicheroRemoto> objetoVuelta = new List<CGUtilidadesGeneral.ILeeFicheroRemoto>();
		objetoVuelta.Add(this);
		StartCoroutine(CGUtilidadesGeneral.DescargarFichero(url, segTimeOut, objetoVuelta, 1));

		// The second source is requested immediately, without waiting for the first. Both
		// downloads race, and lecturaTerminada decides which result is used.
		url = "https://raw.githubusercontent.com/obtenor/files/master/totalfire1.txt?t="+Random.value;
		objetoVuelta = new List<CGUtilidadesGeneral.ILeeFicheroRemoto>();
		objetoVuelta.Add(this);
		StartCoroutine(CGUtilidadesGeneral.DescargarFichero(url, segTimeOut, objetoVuelta, 2));
	}

	/// <summary>
	/// Interfaz CGUtilidadesGeneral.ILeeFicheroRemoto necesaria para que CGUtilidadesGeneral.DescargarFichero pueda utilizarse, esta funcion es llamada al terminar la descarga
	/// </summary>
	/// <param name="estado">Estado de la descarga: 0 Ok</param>
	/// <param name="texto">Texto del fichero descargado</param>
	public void lecturaTerminada(int estado,string texto,int indiceFichero) {
		lock (lock_)
		{
			// Once a configuration has been accepted, every later callback, successful or not, is
			// ignored. Only one configuration is parsed per launch.
			if (ficheroCargado == 0) return;
			
			if (estado == 0)
			{
				// Marks success before doing anything else, so the other source's callback returns
				// early at the check above.
				ficheroCargado = 0;

			    // DescargarSpritesInternet starts only after this call and reads the icon URL keys
			    // when it runs.
			    CGUtilidadesGeneral.AnalizarConfigurador(texto);
				// Requires a GameObject named GAv4 with a GoogleAnalyticsV4 component to exist
				// when the callback arrives.
				googleAnalytics = GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
				// The event labels come from file_Server and file_VFile. These read "0" unless
				// those keys were stored with other values.
				googleAnalytics.LogEvent("FicheroDescargado", "Servidor_" + PlayerPrefs.GetString("file_Server"), "version_Fichero_" + PlayerPrefs.GetString("file_VFile"), 1);
				
				
				// The coroutine runs on this persistent object, so it keeps downloading after
				// scene 1 replaces the current scene.
				StartCoroutine(DescargarSpritesInternet());
				SceneManager.LoadScene(1);
			}
			else {
				// This branch is reached only when the other download has already failed. Both
				// sources have now failed, so the app continues to scene 1 with the stored
				// settings rather than waiting.
				if (ficheroCargado != -1) {
					
					StartCoroutine(DescargarSpritesInternet());
					SceneManager.LoadScene(1);
					
				}
				googleAnalytics = GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
				// The prefix is 1 for the first failure and 2 for the second, followed by the
				// download index and its text. For example, if download 2 fails first with text
				// "t", the message is "1:2: t".
				googleAnalytics.LogException((ficheroCargado == -1 ? 1 : 2) + ":" + indiceFichero + ": " + texto, true);
				// Records the failure status, so the next failing callback takes the branch that
				// loads scene 1. The next successful callback still wins through the success
				// branch.
				ficheroCargado = estado;
			}
			
			// GetInt returns 0 here if mp_cantidadAnuncios has never been stored.
			print("Cantidad de anuncios" + PlayerPrefs.GetInt("mp_cantidadAnuncios"));
			
			Debug.Log("lecturaTerminada: " + estado);
		}
	}
	
	/// <summary>
	/// Downloads icons in slot order, one at a time. Each yield suspends until the current request
	/// finishes, successfully or not, before the next one starts. A slow first image therefore
	/// delays all the others. Failed requests are left in their slots for Update to skip.
	/// </summary>
	IEnumerator DescargarSpritesInternet()
	{
		print("ruta imagen 1" + PlayerPrefs.GetString("file_UrlMiniIconoImagen_1"));
		// Slots whose URL key holds "null" are skipped, and their wwwImagen entry stays null.
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_1") != "null")
		{
			wwwImagen[0] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_1"));
			yield return wwwImagen[0];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_2") != "null")
		{
			wwwImagen[1] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_2"));
			yield return wwwImagen[1];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_3") != "null")
		{
			wwwImagen[2] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_3"));
			yield return wwwImagen[2];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_4") != "null")
		{
			wwwImagen[3] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_4"));
			yield return wwwImagen[3];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_5") != "null")
		{
			wwwImagen[4] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_5"));
			yield return wwwImagen[4];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_6") != "null")
		{
			wwwImagen[5] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_6"));
			yield return wwwImagen[5];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_7") != "null")
		{
			wwwImagen[6] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_7"));
			yield return wwwImagen[6];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_8") != "null")
		{
			wwwImagen[7] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_8"));
			yield return wwwImagen[7];
		}
		if (PlayerPrefs.GetString("file_UrlMiniIconoImagen_9") != "null")
		{
			wwwImagen[8] = new WWW(PlayerPrefs.GetString("file_UrlMiniIconoImagen_9"));
			yield return wwwImagen[8];
		}
	}


	// Update is called once per frame
	void Update () {
		// Polls every slot each frame. A sprite is built only when the request exists, has
		// finished, reported no error, and has not already produced a sprite. A failed download
		// keeps its flag false, and the sprite slot stays null.
		if (!imagenCargada[0] && wwwImagen[0] != null && wwwImagen[0].isDone && wwwImagen[0].error == null)
		{
			// The rectangle covers the whole downloaded texture, for example 0,0 to 100,100 for a
			// 100-pixel square image. The pivot sits at the centre.
			wwwSprite[0] = Sprite.Create(wwwImagen[0].texture, new Rect(0, 0, wwwImagen[0].texture.width, wwwImagen[0].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[0] = true;
		}
		if (!imagenCargada[1] && wwwImagen[1] != null && wwwImagen[1].isDone && wwwImagen[1].error == null)
		{
			wwwSprite[1] = Sprite.Create(wwwImagen[1].texture, new Rect(0, 0, wwwImagen[1].texture.width, wwwImagen[1].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[1] = true;
		}
		if (!imagenCargada[2] && wwwImagen[2] != null && wwwImagen[2].isDone && wwwImagen[2].error == null)
		{
			wwwSprite[2] = Sprite.Create(wwwImagen[2].texture, new Rect(0, 0, wwwImagen[2].texture.width, wwwImagen[2].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[2] = true;
		}
		if (!imagenCargada[3] && wwwImagen[3] != null && wwwImagen[3].isDone && wwwImagen[3].error == null)
		{
			wwwSprite[3] = Sprite.Create(wwwImagen[3].texture, new Rect(0, 0, wwwImagen[3].texture.width, wwwImagen[3].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[3] = true;
		}
		if (!imagenCargada[4] && wwwImagen[4] != null && wwwImagen[4].isDone && wwwImagen[4].error == null)
		{
			wwwSprite[4] = Sprite.Create(wwwImagen[4].texture, new Rect(0, 0, wwwImagen[4].texture.width, wwwImagen[4].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[4] = true;
		}
		if (!imagenCargada[5] && wwwImagen[5] != null && wwwImagen[5].isDone && wwwImagen[5].error == null)
		{
			wwwSprite[5] = Sprite.Create(wwwImagen[5].texture, new Rect(0, 0, wwwImagen[5].texture.width, wwwImagen[5].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[5] = true;
		}
		if (!imagenCargada[6] && wwwImagen[6] != null && wwwImagen[6].isDone && wwwImagen[6].error == null)
		{
			wwwSprite[6] = Sprite.Create(wwwImagen[6].texture, new Rect(0, 0, wwwImagen[6].texture.width, wwwImagen[6].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[6] = true;
		}
		if (!imagenCargada[7] && wwwImagen[7] != null && wwwImagen[7].isDone && wwwImagen[7].error == null)
		{
			wwwSprite[7] = Sprite.Create(wwwImagen[7].texture, new Rect(0, 0, wwwImagen[7].texture.width, wwwImagen[7].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[7] = true;
		}	
		if (!imagenCargada[8] && wwwImagen[8] != null && wwwImagen[8].isDone && wwwImagen[8].error == null)
		{
			wwwSprite[8] = Sprite.Create(wwwImagen[8].texture, new Rect(0, 0, wwwImagen[8].texture.width, wwwImagen[8].texture.height), new Vector2(0.5f, 0.5f));
			imagenCargada[8] = true;
		}
	}
}
