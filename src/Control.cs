/*
 * Moves the object with the arrow keys. Up and down translate it along its forward axis at
 * moveSpeed units per second, and left and right turn it about its up axis at turnSpeed degrees
 * per second. Scaling by deltaTime makes both rates independent of frame rate.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Control : MonoBehaviour
{
    public float moveSpeed = 10;
    public float turnSpeed = 50;

    public virtual void Update()
    {
        if (Input.GetKey(UnityEngine.KeyCode.UpArrow))
        {
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
        }
        if (Input.GetKey(UnityEngine.KeyCode.DownArrow))
        {
            transform.Translate(-Vector3.forward * moveSpeed * Time.deltaTime);
        }
        if (Input.GetKey(UnityEngine.KeyCode.LeftArrow))
        {
            transform.Rotate(Vector3.up, -turnSpeed * Time.deltaTime);
        }
        if (Input.GetKey(UnityEngine.KeyCode.RightArrow))
        {
            transform.Rotate(Vector3.up, turnSpeed * Time.deltaTime);
        }
    }

    public virtual void Main()
    {
    }
}
