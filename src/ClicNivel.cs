/*
 * Loads the scene at index nivel when an OnRayIn message reaches this object.
 */
using UnityEngine;

[System.Serializable]
public class ClicNivel : MonoBehaviour
{

    public int          nivel;


public virtual void  OnRayIn (){
	Application.LoadLevel( nivel );
}

public virtual void  Main (){
}
}
