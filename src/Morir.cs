/*
 * Destroys its game object five seconds after it starts.
 */
using UnityEngine;

[System.Serializable]
public class Morir : MonoBehaviour
{


public virtual void  Start (){
	Destroy(gameObject,5);
}

public virtual void  Main (){
}
}
