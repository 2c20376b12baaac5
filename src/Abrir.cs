/*
 * On a mouse click, pushes this object's rigidbody forward with an impulse of the strength copied
 * in Start, then turns its gravity on.
 */
using UnityEngine;

[System.Serializable]
public class Abrir : MonoBehaviour
{

    public float          fuerza = 5;
    private float         fuerzaReal ;


public virtual void  Start (){
   fuerzaReal = fuerza ;
}

public virtual void  Update (){
}

public virtual void  OnMouseDown (){
	gameObject.rigidbody.AddForce( transform.forward * fuerzaReal, ForceMode.Impulse );
	gameObject.rigidbody.useGravity = true;
}

public virtual void  Main ()
{
}
}
