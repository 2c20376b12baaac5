using UnityEngine;

[System.Serializable]
public class VivirJuanito : MonoBehaviour
{
	public virtual void Awake()
	{
		// GameObject.Find sees only active objects; this lookup finds Juanito while inactive too.
		GameObject juanito = (GameObject)System.Array.Find(Resources.FindObjectsOfTypeAll(typeof(GameObject)), o => o.name == "Juanito");
		juanito.SetActive(true);
	}

	public virtual void Update()
	{
	
	}
}
