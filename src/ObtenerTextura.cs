using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class ObtenerTextura : MonoBehaviour
{
	public Texture2D tex;
	public bool listo = false;
	
	/// <summary>
	/// Reads the image at ruta into tex; listo is set once it is loaded.
	/// </summary>
	public virtual IEnumerator Textura(string ruta)
	{
		listo = false;
		tex = new Texture2D(4, 4);
		tex.LoadImage(File.ReadAllBytes(ruta));
		listo = true;
		yield return null;
	}
}
