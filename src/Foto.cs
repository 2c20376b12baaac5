using UnityEngine;
using System.Collections;

[System.Serializable]
public class Foto : MonoBehaviour
{
	public string screenshotFilename = "";
	public int numFoto = 0;
	
	/// <summary>
	/// Names the screenshot after the photo count, the object and its score, has the engine capture
	/// it and waits a frame for the file.
	/// </summary>
	public virtual IEnumerator Capturar(string nombre, string puntos)
	{
		screenshotFilename = "Foto" + numFoto + "_" + nombre + "_" + puntos + ".png";
		Application.CaptureScreenshot(screenshotFilename);
		yield return null;
	}
	
	public virtual void setFoto(int n)
	{
		numFoto = n;
	}
}
