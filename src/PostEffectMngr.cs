using UnityEngine;

/// <summary>
/// The post effects' shared parts: the material that draws the screen's picture on a plane and
/// the render texture the screen is drawn into.
/// </summary>
public class PostEffectMngr : MonoBehaviour
{
	//-Member-----------------------------------------------------------------------------------
	public static PostEffectMngr sInstance;
	public Material MaterialScreenPlane;
	public RenderTexture RenderTex;

	//-Method-----------------------------------------------------------------------------------
	private void Awake()
	{
		sInstance = this;
		MaterialScreenPlane = new Material();
		RenderTex = new RenderTexture { width = Screen.width, height = Screen.height };
	}
}
