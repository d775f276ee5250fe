using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// General utilities: the download of a remote file and the parse of the remote config.
/// </summary>
public class CGUtilidadesGeneral {
	/// <summary>
	/// Implemented by whoever hands itself to DescargarFichero to be told the result.
	/// </summary>
	public interface ILeeFicheroRemoto {
		void lecturaTerminada(int estado, string texto, int indiceFichero);
	}

	/// <summary>
	/// Fetches url and then calls lecturaTerminada once on every object in objetoVuelta, handing
	/// back indiceFichero. estado is 0 with the file's text on success, 1 with the error's text on
	/// a failed download, and 2 with "timeout" when segTimeOut milliseconds pass with no answer.
	/// </summary>
	public static IEnumerator DescargarFichero(string url, int segTimeOut, List<ILeeFicheroRemoto> objetoVuelta, int indiceFichero)
	{
		WWW www = new WWW(url);
		System.Diagnostics.Stopwatch reloj = System.Diagnostics.Stopwatch.StartNew();
		while (!www.isDone && reloj.ElapsedMilliseconds < segTimeOut) yield return null;
		int estado = 0;
		string texto;
		if (!www.isDone) { estado = 2; texto = "timeout"; }
		else if (www.error != null) { estado = 1; texto = www.error; }
		else texto = www.text;
		foreach (ILeeFicheroRemoto objeto in objetoVuelta) objeto.lecturaTerminada(estado, texto, indiceFichero);
	}

	/// <summary>
	/// Stores each "key=value" line of the remote config as a string under its own key. The line
	/// is split at its first '=', so values holding '=' stay whole; a line with no '=' is skipped.
	/// </summary>
	public static void AnalizarConfigurador(string texto)
	{
		foreach (string linea in texto.Split('\n'))
		{
			int igual = linea.IndexOf('=');
			if (igual < 0) continue;
			PlayerPrefs.SetString(linea.Substring(0, igual), linea.Substring(igual + 1).TrimEnd('\r'));
		}
	}
}
