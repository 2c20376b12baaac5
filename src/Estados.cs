/*
 * Lists five serializable states, running from Tranquilo up to Ofensivo.
 */
using UnityEngine;

[System.Serializable]
public enum Estados
{
	Tranquilo,
	Advertencia,
	Moviendo,
	Corriendo,
	Ofensivo
}
