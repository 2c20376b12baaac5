/*
 * Clicking this object destroys its game object.
 */
using UnityEngine;

[System.Serializable]
public class QuitarPuertas : MonoBehaviour
{


public virtual void  OnMouseDown (){
	Destroy( transform.gameObject);
}

public virtual void  Main (){
}
}
