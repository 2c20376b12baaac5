/*
 * Checks the vivo flag of the Dinosaurio object's ComportamientoDragon component every frame and
 * loads the scene at build index 12 once it is false.
 */
using UnityEngine;

public class IrArcade : MonoBehaviour
{
private GameObject dinosaurio;

private ComportamientoDragon script;

private bool vivito;
public void Start ()
{
dinosaurio = GameObject.Find("Dinosaurio");
script = (ComportamientoDragon)dinosaurio.GetComponent("ComportamientoDragon");
}

public void Update () 
{
vivito = script.vivo;
print (vivito);
if (vivito == false)
{
Application.LoadLevel(12);
} 
}
}
