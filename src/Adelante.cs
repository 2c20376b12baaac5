/*
 * Moves the object along its own forward axis at velocidad units per second, whatever the frame
 * rate.
 */
using UnityEngine;

public class Adelante : MonoBehaviour
{
public float velocidad = 5.0f;

public void Start ()
{

}

public void Update ()
{
transform.Translate(Vector3.forward*velocidad*Time.deltaTime);
}
}
