// Stand-in for the Unity engine, which can't be had here. It holds only what the project's code,
// the example and the tests call; Motor does the host's part of running frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
	public class Object {
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component {
		internal readonly List<IEnumerator> corrutinas = new List<IEnumerator>();
		internal bool iniciado;

		/// <summary>
		/// Runs the coroutine at once up to its first yield; Motor steps it from then on.
		/// </summary>
		public void StartCoroutine(IEnumerator rutina)
		{
			if (rutina.MoveNext()) corrutinas.Add(rutina);
		}

		public static void print(object mensaje)
		{
			Debug.Log(mensaje);
		}

		public static void DontDestroyOnLoad(Object objeto)
		{
			((Component)objeto).gameObject.persistente = true;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> vivos = new List<GameObject>();
		internal readonly List<Component> componentes = new List<Component>();
		internal bool persistente;
		public string name;

		public GameObject(string name)
		{
			this.name = name;
			vivos.Add(this);
		}

		/// <summary>
		/// Creates the component and calls its Awake at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T componente = new T { gameObject = this };
			componentes.Add(componente);
			Motor.Llamar(componente, "Awake");
			return componente;
		}

		public T GetComponent<T>() where T : Component
		{
			return componentes.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return vivos.FirstOrDefault(objeto => objeto.name == name);
		}
	}

	/// <summary>
	/// The host's part: each call to Fotograma runs one frame of every live component.
	/// </summary>
	public static class Motor {
		/// <summary>
		/// Index of the active scene, and how many times a scene was loaded.
		/// </summary>
		public static int Escena { get; private set; }
		public static int Cargas { get; private set; }
		internal static int escenaPedida = -1;

		/// <summary>
		/// Start the first time, Update, then one step of each coroutine: one waiting on a WWW
		/// stays until it is done. A scene asked for during the frame is loaded at its end.
		/// </summary>
		public static void Fotograma()
		{
			foreach (MonoBehaviour componente in GameObject.vivos.SelectMany(objeto => objeto.componentes).OfType<MonoBehaviour>().ToList())
			{
				if (!componente.iniciado) Llamar(componente, "Start");
				componente.iniciado = true;
				Llamar(componente, "Update");
				foreach (IEnumerator rutina in componente.corrutinas.ToList())
				{
					if (rutina.Current is WWW www && !www.isDone) continue;
					if (!rutina.MoveNext()) componente.corrutinas.Remove(rutina);
				}
			}
			if (escenaPedida < 0) return;
			Escena = escenaPedida;
			Cargas++;
			escenaPedida = -1;
			GameObject.vivos.RemoveAll(objeto => !objeto.persistente);
		}

		/// <summary>
		/// A clean engine: no object, coroutine or pending scene of an earlier run.
		/// </summary>
		public static void Reiniciar()
		{
			GameObject.vivos.Clear();
			Escena = Cargas = 0;
			escenaPedida = -1;
		}

		internal static void Llamar(Component componente, string metodo)
		{
			componente.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(componente, null);
		}
	}

	/// <summary>
	/// Values last across runs in one file of the working directory, read at first use and
	/// written by Save. All are kept as strings.
	/// </summary>
	public static class PlayerPrefs {
		const string fichero = "PlayerPrefs.json";
		static Dictionary<string, string> valores;

		static Dictionary<string, string> Valores => valores ??= File.Exists(fichero)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(fichero))
			: new Dictionary<string, string>();

		public static bool HasKey(string clave) => Valores.ContainsKey(clave);
		public static string GetString(string clave) => Valores.TryGetValue(clave, out string valor) ? valor : "";
		public static void SetString(string clave, string valor) => Valores[clave] = valor;
		public static int GetInt(string clave) => int.TryParse(GetString(clave), out int valor) ? valor : 0;
		public static void SetInt(string clave, int valor) => Valores[clave] = valor.ToString();
		public static void DeleteAll() => Valores.Clear();
		public static void Save() => File.WriteAllText(fichero, JsonSerializer.Serialize(Valores));
	}

	/// <summary>
	/// A real HTTP GET. When the environment variable WWW_SERVIDOR is set (say
	/// http://127.0.0.1:8080), it replaces the scheme and host of every URL.
	/// </summary>
	public class WWW {
		static readonly HttpClient cliente = new HttpClient();
		readonly Task<byte[]> descarga;

		public WWW(string url)
		{
			descarga = Descargar(url);
		}

		static async Task<byte[]> Descargar(string url)
		{
			string servidor = Environment.GetEnvironmentVariable("WWW_SERVIDOR");
			if (!string.IsNullOrEmpty(servidor)) url = servidor.TrimEnd('/') + new Uri(url).PathAndQuery;
			HttpResponseMessage respuesta = await cliente.GetAsync(url);
			if (!respuesta.IsSuccessStatusCode) throw new HttpRequestException((int)respuesta.StatusCode + " " + respuesta.ReasonPhrase);
			return await respuesta.Content.ReadAsByteArrayAsync();
		}

		public bool isDone => descarga.IsCompleted;
		public string error => descarga.IsFaulted ? descarga.Exception.InnerException.Message : null;
		public string text => Encoding.UTF8.GetString(descarga.Result);
		public Texture2D texture => new Texture2D(descarga.Result);
	}

	public class Texture2D {
		public readonly int width, height;

		internal Texture2D(byte[] datos)
		{
			ImageInfo? info = ImageInfo.FromStream(new MemoryStream(datos));
			width = info?.Width ?? 0;
			height = info?.Height ?? 0;
		}
	}

	public class Sprite {
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public static class Debug {
		public static void Log(object mensaje) => Console.WriteLine(mensaje);
	}

	public static class Random {
		public static float value => (float)System.Random.Shared.NextDouble();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager {
		public static void LoadScene(int indice) => Motor.escenaPedida = indice;
	}
}

namespace UnityEngine.UI
{
}
