/*
 * Plays the sonido clip on the object's AudioSource whenever it collides with something whose tag
 * equals tagChoque.
 */
using UnityEngine;

public class SonidoChoque : MonoBehaviour
{
public AudioClip sonido;

public string tagChoque;

public void Start ()
{

}

public void Update ()
{

}

public void OnCollisionEnter (Collision collision)
{
if (collision.collider.tag == tagChoque)
{
audio.PlayOneShot(sonido);
}
}
}
