/*
 * Shows a photo count on the TextMesh of the object named "Restantes" and destroys this object
 * once the static FotoExp.FotoAct count reaches the required number.
 */
using UnityEngine;

[System.Serializable]
public class AbrirPuertas : MonoBehaviour
{

    public int          necesarias = 10;
    private int			tomadas;
    public GameObject 	rest;
    public TextMesh 	tm;


public virtual void  Start (){
	rest = GameObject.Find("Restantes");
	tm = (TextMesh)rest.GetComponent(typeof(TextMesh));
}

public virtual void  Update (){
	FotoExp FE = (FotoExp)GetComponent(typeof(FotoExp));
	tomadas = FotoExp.FotoAct;
	if( tm ) {
		tm.text = "Fotos: " + tomadas + "/" + necesarias;
	}
	// With necesarias at 10, the object goes on the first frame the count is 10 or more.
	if( tomadas >= necesarias ){
		Destroy( transform.gameObject);
	}
}

public virtual void  Main (){
}
}
