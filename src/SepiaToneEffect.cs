using UnityEngine;

/// <summary>
/// Applies the sepia material with one direct blit; ExecuteInEditMode makes it render in the editor
/// as well.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{
    // Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        // Just do direct blit instead.
        // We need this to avoid the amount of serialization & property updates,
        // since sepia tone will most often be used for photo/old film effects.
        Graphics.Blit (source, destination, material);
    }	
}
