// Stand-in for the Standard Assets image-effect base the camera effects derive from, in the global
// namespace as Standard Assets has it.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    /// <summary>
    /// Set by the scene, as the effect's shader would make it.
    /// </summary>
    public Material material;
}

public static class ImageEffects
{
    /// <summary>
    /// Hands angle, center and radius to the material, then blits through it.
    /// </summary>
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetFloat("_CenterX", center.x);
        material.SetFloat("_CenterY", center.y);
        material.SetFloat("_RadiusX", radius.x);
        material.SetFloat("_RadiusY", radius.y);
        Graphics.Blit(source, destination, material);
    }
}
