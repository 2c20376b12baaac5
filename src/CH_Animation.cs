using UnityEngine;

/// <summary>
/// Plays the player's clips from CH_Controller: resting, walking or running. While control is off
/// (enabledc false) the clip that CH_Controller played ("Montando") is left alone.
/// </summary>
[System.Serializable]
public class CH_Animation : MonoBehaviour
{
	CH_Controller control;
	
	public virtual void Start()
	{
		control = (CH_Controller)GetComponent(typeof(CH_Controller));
	}
	
	public virtual void Update()
	{
		if (!control.enabledc)
			return;
		if (control.MoveDirection == Vector3.zero)
			animation.CrossFade("Descansando");
		else if (control.IsRunning)
			animation.CrossFade("Corriendo");
		else
			animation.CrossFade("Caminando");
	}
}
