/*
 * Plain serializable settings for underwater movement: switches and tuning numbers, with no
 * behavior here.
 */
using UnityEngine;

[System.Serializable]
public class UnderWaterPhysics
{
	public bool Enabled = true;
	public bool InteractWithFPC = true;
	public bool InteractWithRigidbody = true;
	public float MaxFallSpeed = 2f;
	public float BuoyantForce = 25f;
	public float Viscosity = 0.2f;
}
