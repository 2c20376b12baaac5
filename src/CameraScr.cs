using UnityEngine;

/// <summary>
/// The player's camera. In first person it sits at the target's head looking its way; in third
/// person it keeps its heading and follows from behind and above.
/// </summary>
[System.Serializable]
public class CameraScr : MonoBehaviour
{
	public Transform target;
	public CameraType CamType;
	
	public float alturaCabeza = 0.5f;
	public float distancia = 6;
	public float altura = 3;
	
	public string nombre = "";
	public float tiempoNombre = 0;
	
	public virtual void Initialize(Transform t)
	{
		target = t;
	}
	
	/// <summary>
	/// Switches between first and third person. Third person starts behind the target, facing its way.
	/// The FotoExp on this object is on in first person and off in third.
	/// </summary>
	public virtual void SetCamValues()
	{
		if (CamType == CameraType.Primera)
			CamType = CameraType.TP;
		else
			CamType = CameraType.Primera;
		((FotoExp)GetComponent(typeof(FotoExp))).enabled = CamType == CameraType.Primera;
		if (target && CamType == CameraType.TP)
			transform.rotation = Quaternion.Euler(0, target.eulerAngles.y, 0);
		Seguir();
	}
	
	public virtual void LateUpdate()
	{
		Seguir();
		tiempoNombre -= Time.deltaTime;
	}
	
	public virtual void Seguir()
	{
		if (!target)
			return;
		if (CamType == CameraType.Primera)
		{
			transform.position = target.position + Vector3.up * alturaCabeza;
			transform.rotation = target.rotation;
		}
		else
		{
			transform.position = target.position - Quaternion.Euler(0, transform.eulerAngles.y, 0) * Vector3.forward * distancia + Vector3.up * altura;
			transform.LookAt(target);
		}
	}
	
	/// <summary>
	/// Shows the name of the photographed object for two seconds.
	/// </summary>
	public virtual void mostrarNombre(Collider c)
	{
		nombre = c.gameObject.name;
		tiempoNombre = 2;
	}
	
	public virtual void OnGUI()
	{
		if (tiempoNombre > 0)
			GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height - 60, 100, 30), nombre);
	}
}
