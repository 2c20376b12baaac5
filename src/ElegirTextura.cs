/*
 * At start, picks one texture at random from the list and puts it on the material of this object
 * and of each direct child.
 */
using UnityEngine;

[System.Serializable]
public class ElegirTextura : MonoBehaviour
{

    public Texture[]            listaTexturas;
	

public virtual void  Start (){
	if( listaTexturas.Length > 0 ){
		int random = Random.Range(0,listaTexturas.Length);
		renderer.material.mainTexture = listaTexturas[random];

		foreach( Transform child in transform){
			child.renderer.material.mainTexture = listaTexturas[random];
		}
	}
}

public virtual void  Main (){
}
}
