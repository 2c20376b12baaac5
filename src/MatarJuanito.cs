/*
 * Has only empty Awake and Update methods, so it does nothing.
 */
using UnityEngine;

public class MatarJuanito : MonoBehaviour
{
public void Awake () {
	
}

public void Update () {
	
}
}
