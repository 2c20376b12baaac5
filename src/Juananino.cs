/*
 * Acts as a mouse-driven menu item: scale 150 while hovered, 100 otherwise, and a click loads the
 * scene at index level.
 */
using UnityEngine;

public class Juananino : MonoBehaviour
{
public int level;
public void Start () {
	
}

public void Update () {
	
}

public void OnMouseEnter () {
	transform.localScale = new Vector3(150,150,150);
	
}

public void OnMouseExit () {
	transform.localScale = new Vector3(100,100,100);
	
}


public void OnMouseDown () {
 Application.LoadLevel(level);
}
}
