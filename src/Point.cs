using UnityEngine;

/// <summary>
/// The points of a photo, floating up from the centre of the screen over a shadow.
/// </summary>
[System.Serializable]
public class Point : MonoBehaviour
{
	public int Puntos;
	public GUISkin PointSkin;
	public GUISkin PointSkinShadow;
	public float subida = 0;
	
	public virtual void Update()
	{
		subida += Time.deltaTime * 20;
	}
	
	public virtual void OnGUI()
	{
		Rect r = new Rect(Screen.width / 2 - 50, Screen.height / 2 - 100 - subida, 100, 50);
		GUI.skin = PointSkinShadow;
		GUI.Label(new Rect(r.x + 2, r.y + 2, r.width, r.height), "+" + Puntos);
		GUI.skin = PointSkin;
		GUI.Label(r, "+" + Puntos);
	}
}
