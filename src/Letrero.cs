/*
 * Spawns a sign 8 units ahead on z when the shared perdio flag turns true, and re-arms once perdio
 * is cleared.
 */
using UnityEngine;

[System.Serializable]
public class Letrero : MonoBehaviour
{

    public Transform    letrero ;
    [System.NonSerialized]
    public static bool          encendido;
    [System.NonSerialized]
    public static bool          perdio;


public virtual void  Start (){
}

public virtual void  Update (){
		// Because encendido is static, only the first instance that sees perdio spawns a sign.
		if(!encendido) {
			if( perdio ){
				Transform LR = (Transform)Instantiate(letrero, new Vector3(transform.position.x, transform.position.y, transform.position.z + 8), Quaternion.Euler(90,180,0));
				encendido = true;
			}
		}
		else{
			if(!perdio){
				encendido = false;
			}
		}
}

public virtual void  Main (){
}
}
