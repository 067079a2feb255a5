// Stand-ins for the standard image effect base (ImageEffectBase) and its helper (ImageEffects): a material
// made once from the shader, and a distortion that sets its values on the material and blits through it.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material made;

	protected Material material => made ?? (made = new Material(shader));
}

public static class ImageEffects
{
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.values["angle"] = angle;
		material.values["center"] = center;
		material.values["radius"] = radius;
		Graphics.Blit(source, destination, material);
	}
}
