/*
 * Plays a sprite-sheet animation by stepping the material's main texture offset and scale through
 * a grid of tiles at a fixed frame rate.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Animacion : MonoBehaviour
{
    public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10;

    public virtual void Update()
    {
        int index = (int)(UnityEngine.Time.time * framesPerSecond);
        index = index % (uvAnimationTileX * uvAnimationTileY);
        Vector2 size = new Vector2(1f/uvAnimationTileX, 1f/uvAnimationTileY);
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
        // With 24 by 1 tiles at 10 fps, time 3.0 gives index 30, which wraps to 6, so the offset
        // is (0.25, 0) and the scale is (1/24, 1). Rows are counted down from the top of the
        // texture.
        Vector2 offset = new Vector2(uIndex * size.x, 1 - size.y - vIndex * size.y);
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }

    public virtual void Main()
    {
    }
}
