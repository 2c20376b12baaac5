/*
 * Destroys its own object and clears Letrero.perdio when the chosen button is pressed.
 */
using UnityEngine;

public class Desaparecer : MonoBehaviour
{
public string button = "Jump";
public void Start ()
{

}

public void Update ()
{
if (Input.GetButtonDown(button))
{
Destroy(gameObject);

Letrero.perdio = false;
}
}
}
