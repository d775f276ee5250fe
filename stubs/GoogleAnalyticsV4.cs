// Stand-in for the analytics plug-in, which can't be had here. It records each call in a list
// that tests can read and prints it; nothing is sent anywhere.
using UnityEngine;
using System.Collections.Generic;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public List<string> registro = new List<string>();

	public void LogEvent(string categoria, string accion, string etiqueta, long valor)
	{
		Registrar("LogEvent: " + categoria + " " + accion + " " + etiqueta + " " + valor);
	}

	public void LogException(string descripcion, bool esFatal)
	{
		Registrar("LogException: " + descripcion + " " + esFatal);
	}

	void Registrar(string llamada)
	{
		registro.Add(llamada);
		Debug.Log(llamada);
	}
}
