using UnityEngine;

[System.Serializable]
public class VivirJuanito : MonoBehaviour
{
	public virtual void Awake()
	{
		GameObject juanito = GameObject.Find("Juanito");
		// Find returns only active objects, so this call requires Juanito to already be active.
		juanito.SetActive(true);
	}

	public virtual void Update()
	{
	
	}
}
