/*
 * At start, renames every direct child to this object's name.
 */
using UnityEngine;

[System.Serializable]
public class Nombrar : MonoBehaviour
{


public virtual void  Start (){
	foreach( Transform child in transform){
		child.name = transform.name ;
	}
}

public virtual void  Update (){
}

public virtual void  Main (){
}
}
