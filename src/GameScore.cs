/*
 * Keeps the score, which masPuntos raises by n.
 */
using UnityEngine;

[System.Serializable]
public class GameScore : MonoBehaviour
{
	public int puntos = 0;
	
	public virtual void masPuntos(int n)
	{
		puntos += n;
	}
}
