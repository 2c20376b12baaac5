/*
 * Escape toggles the pause: either timeScale 0 with pausa true, or timeScale 1 with pausa false.
 * Other components read the pausa flag.
 */
using UnityEngine;

[System.Serializable]
public class DetenerTodo : MonoBehaviour
{

    public bool          pausa ;


public virtual void  Start (){
}

public virtual void  Update (){
	if( Input.GetKeyDown(KeyCode.Escape) ){
		if( !pausa ){
			Time.timeScale = 0;
			pausa = true;
		}
		else{
			Time.timeScale = 1;
			pausa = false;
		}
	}
}

public virtual void  Main (){
}
}
