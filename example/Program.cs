// The start. Unity is the host: this does the engine's part and no more. It makes the boot
// scene's two objects and runs frames, about 60 a second, until scene 1 is loaded and the icon
// downloads have ended, then shows the icon slots and saves PlayerPrefs, as Unity does at quit.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
VisualHipnosisControladorPrincipal principal = new GameObject("VisualHipnosisControladorPrincipal").AddComponent<VisualHipnosisControladorPrincipal>();

bool Terminado() => Motor.Escena == 1 && Enumerable.Range(0, 9).All(i =>
	PlayerPrefs.GetString("file_UrlMiniIconoImagen_" + (i + 1)) == "null" || principal.wwwImagen[i] is { isDone: true });

Stopwatch reloj = Stopwatch.StartNew();
while (!Terminado() && reloj.Elapsed.TotalSeconds < 30)
{
	Motor.Fotograma();
	Thread.Sleep(16);
}
// One more frame, so Update turns the last download into a sprite.
Motor.Fotograma();

Console.WriteLine("Escena activa: " + Motor.Escena);
for (int i = 0; i < 9; i++)
{
	Sprite sprite = principal.wwwSprite[i];
	Console.WriteLine("Icono " + (i + 1) + ": " + (sprite == null ? "sin sprite" : sprite.rect.width + "x" + sprite.rect.height));
}
PlayerPrefs.Save();
