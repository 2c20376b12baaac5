/*
 * Destroys its game object once more than vida seconds (1 by default) of frame time have built up.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class chispas : MonoBehaviour
{
    private float cuentavida;
    public float vida = 1;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The check runs before this frame's time is added.
        if (!(cuentavida <= vida))
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        cuentavida += Time.deltaTime;
    }

    public virtual void Main()
    {
    }
}
