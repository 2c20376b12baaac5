/*
 * On each level load, stops the audio, sets the clip to canciones at the level's index, and plays
 * it.
 */
using UnityEngine;

[System.Serializable]
public class musica : MonoBehaviour
{
	public AudioClip[] canciones;
	public virtual void Start()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	
	}
	
	public virtual void OnLevelWasLoaded(int level)
	{
		audio.Stop();
		transform.audio.clip = canciones[level];
		audio.Play();
	}
}
