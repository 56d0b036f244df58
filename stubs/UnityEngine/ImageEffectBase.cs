// Stand-in for the engine's standard image-effect base (Standard Assets' ImageEffectBase): a
// camera behaviour with a shader and the material made from it, which its OnRenderImage draws
// the camera's picture through (the engine loop calls OnRenderImage each frame).
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	/// <summary>The effect's shader (set in the inspector).</summary>
	public Shader shader;

	private Material m_Material;

	/// <summary>The material of the shader, made on first use.</summary>
	protected Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material();
			}
			return m_Material;
		}
	}
}
