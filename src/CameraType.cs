/*
 * Names three camera kinds; Primera is another name for FP.
 */
using UnityEngine;

[System.Serializable]
public enum CameraType
{
	FP,
	SP,
	TP,
	Primera = FP
}
