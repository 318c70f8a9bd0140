using UnityEngine;

// Twirls the image at the center.

[AddComponentMenu("Image Effects/Twirl")]
[ExecuteInEditMode]
public class TwirlEffect : ImageEffectBase
{
    public Vector2 radius = new Vector2(0.3f, 0.3f);
    public float angle = 50;
    public Vector2 center = new Vector2(0.5f, 0.5f);

    // Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        // Same call as VortexEffect; the assigned material and the smaller default radius give the
        // different look.
        ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
     }
}
