/*
 * Locks the object's x to where it started, resetting it every frame while y and z stay free.
 */
using UnityEngine;

public class Quedate : MonoBehaviour
{
private Vector3 posicionInicial;

public void Start ()
{
posicionInicial = transform.position;
}

public void Update () {
float xP = posicionInicial.x;
var posi1 = transform.position;
posi1.x = xP;
transform.position = posi1;
}
}
