/*
 * A click on this object clears the pause flag of the DetenerTodo on the object named "Pausa" and
 * sets the time scale back to 1.
 */
using UnityEngine;

[System.Serializable]
public class Despausar : MonoBehaviour
{


public virtual void  OnMouseDown (){
	DetenerTodo DS = (DetenerTodo)GameObject.Find("Pausa").GetComponent(typeof(DetenerTodo));
	DS.pausa = false;
	Time.timeScale = 1;
}

public virtual void  Main (){
}
}
