/*
 * While the DetenerTodo on this object is paused, shows one copy of menu at the menu's own
 * position, keeps it in menuActual, and destroys it when the pause ends.
 */
using UnityEngine;

[System.Serializable]
public class Mostrar : MonoBehaviour
{

    public Transform          menu ;
    public bool          enPantalla ;
    public Transform          menuActual ;
    


public virtual void  Start (){
}

public virtual void  Update (){
	DetenerTodo DS = (DetenerTodo)GetComponent(typeof(DetenerTodo));
	if( DS.pausa ){
		if( !enPantalla ){
			menuActual = (Transform)Instantiate(menu,menu.position,menu.rotation);
			enPantalla = true;
		}
	}
	else if(!DS.pausa){
		if( enPantalla ){
			Destroy( menuActual.gameObject);
			enPantalla = false;
		}
	}

}

public virtual void  Main (){
}
}
