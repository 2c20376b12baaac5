/*
 * For this camera's render, sets scene fog to whether this component is enabled, saving the
 * previous fog setting first and restoring it after rendering.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Rendering/Fog Layer")]
public class FogLayerScript : MonoBehaviour
{

private bool revertFogState;

public virtual void OnPreRender()
{

	revertFogState = RenderSettings.fog;
	RenderSettings.fog = enabled;
}

public virtual void OnPostRender()
{
	RenderSettings.fog = revertFogState;
}

public virtual void Main()
{
}
}
