using UnityEngine;

/// <summary>
/// The level's time limit in seconds; perdio is set when it runs out.
/// </summary>
[System.Serializable]
public class TiempoControl : MonoBehaviour
{
	public float tiempo = 300;
	public bool perdio = false;
	
	public virtual void Update()
	{
		if (perdio)
			return;
		tiempo -= Time.deltaTime;
		if (tiempo <= 0)
		{
			tiempo = 0;
			perdio = true;
		}
	}
}
