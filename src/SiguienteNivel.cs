/*
 * Loads scene nivel when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;

[System.Serializable]
public class SiguienteNivel : MonoBehaviour
{

    public int          nivel;


public virtual void  OnTriggerEnter ( Collider other  ){
	if( other.tag == "Player"){
		Application.LoadLevel(nivel);
	}
}

public virtual void  Main (){
}
}
