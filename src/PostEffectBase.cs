using UnityEngine;

/// <summary>
/// A post effect drawn over the battle's picture: it knows the camera it is drawn for (the main
/// camera) and can be held by a pause test.
/// </summary>
public class PostEffectBase : MonoBehaviour
{
	//-Member-----------------------------------------------------------------------------------
	public delegate bool PauseDelegate();
	public PauseDelegate mIsPauseDelegate = null;
	protected Camera mCamera;

	//-Method-----------------------------------------------------------------------------------
	public virtual void Start()
	{
		mCamera = Camera.main;
	}

	public virtual void Update()
	{
	}
}
